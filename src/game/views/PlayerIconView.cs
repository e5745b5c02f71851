/*
 * Moves a mini-race icon vertically inside its parent rect so that it tracks a followed
 * transform's y position within one race height. Update repositions the icon every frame, but only
 * once both the followed transform and a positive race height have been set. The colour can be set
 * before Start runs.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

namespace torverix.game.views {
    [RequireComponent(typeof(Image))]
    [RequireComponent(typeof(RectTransform))]
    public class PlayerIconView : View {
        public int ID { get; set; }
        private RectTransform tf;
        private Image image;
        /// <summary>
        /// zoneHeight is read from the parent rect once, in Start, so resizing the parent later
        /// does not change the scale.
        /// </summary>
        private float zoneHeight;
        public bool isLocalPlayer;
        private Transform follow;
        private float raceHeight;


        protected override void Start()
        {
            tf = base.GetComponent<RectTransform>();
            image = base.GetComponent<Image>();

            RectTransform rt = tf.parent.GetComponent<RectTransform>();
            this.zoneHeight = rt.rect.height;
        }

        protected void Update()
        {
            if (follow != null && raceHeight > 0)
            {
                UpdatePosition(follow.localPosition.y);
            }
        }

        public void SetTransform(Transform tf)
        {
            follow = tf;
        }

        public void SetRaceHeight(float rh)
        {
            raceHeight = rh;
        }

        public void UpdatePosition(float raceY)
        {
            float ratioMiniraceHeight = zoneHeight / 100f;
            // The y position wraps around the race height and is turned into a percentage. For
            // example, with raceHeight 200 and raceY 250: 250 % 200 = 50, which is 25%. With
            // zoneHeight 400, each percent is 4 units, so the icon's local y becomes 100.
            float ratioRaceHeightPercentage = 100f / raceHeight * (raceY % raceHeight);
            tf.localPosition = new Vector3(tf.localPosition.x, ratioRaceHeightPercentage * ratioMiniraceHeight, tf.localPosition.z);
        }

        internal void SetColor(Color color)
        {
            // SetColor can run before Start has cached the Image, so the component is fetched here
            // when needed.
            if (image == null)
            {
                image = base.GetComponent<Image>();
            }
            image.color = color;
        }
    }
}
