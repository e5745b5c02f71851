/*
 * Builds the road ahead of the camera from pooled objects. Each piece comes from the Road sequence
 * and is stacked directly above the previous one using both box collider heights; its x comes from
 * the item's position scaled to the camera width. Pieces spawn in a loop at Start and then one per
 * Update while the camera's top is within offsetY of the last piece. At most 60 pieces are kept,
 * and the oldest goes back to the pool. When the sequence reaches its last item after the first
 * spawn, OnEndOfLevelReached is raised.
 */
using UnityEngine;
using strange.extensions.signal.impl;
using torverix.common;
using torverix.cross.utils;
using UnityEngine.UI;
using torverix.game.config;
using System.Collections.Generic;
using torverix.cross;
using System;

namespace torverix.game.views
{
    public class RaceView : strange.extensions.mediation.impl.View
    {
        internal readonly Signal<Vector3, float> OnEndOfLevelReached = new Signal<Vector3, float>();

        private Road road;
        private float offsetY = 10f;

        private const int MAX_ON_SCREEN = 60;
        private List<GameObject> currentObstacles = new List<GameObject>();
        private Transform lastSpawnTransform;
        private Camera gameCamera;
        private Transform gameCameraTransform;
        private Vector2 cameraSize;
        private float initialX;
        private Transform tf;
        private bool alreadyStarted = false;
        private static readonly System.Random rand = new System.Random();
       

        protected override void Start()
        {
            base.Start();
            this.tf = GetComponent<Transform>();

            // Spawn items until we reach the visible point. Then react to Update events
            while (this.ShouldSpawn())
            {
                // This loop and SpawnRoadItem need road and the camera already set; Start does not
                // check them.
                this.SpawnRoadItem(avoidJump: true);
            }
        }

        private void Update()
        {
            if (this.gameCamera == null || road == null)
            {
                return;
            }
            if (this.ShouldSpawn())
            {
                SpawnRoadItem();
            }
        }

        /*
         * Depending on the position we are, a new road item is spawned
         */
        private void SpawnRoadItem(bool avoidJump = false)
        {
            RoadItem rItem = this.road.Next();
            // alreadyStarted skips this check for the very first piece.
            if (this.alreadyStarted && this.road.CurrentRoadItemIsLast())
            {
                this.JumpAllToZero();
            }

            // The pool key is "Road_" followed by the item's runtime type as text, so each item
            // type maps to its own prefab.
            GameObject go = ObjectPool.Instance.GetObjectForType(
              "Road_" + rItem.GetType(),
              true
            );

            Transform rTfm = go.GetComponent<Transform>();
            rTfm.parent = this.tf;
            BoxCollider2D roadCol = go.GetComponent<BoxCollider2D>();

            float posY = 0;
            if (lastSpawnTransform != null)
            {
                var bc = lastSpawnTransform.GetComponent<BoxCollider2D>();
                // Example: the last piece at y 10 with height 4 and a new piece of height 2 give
                // 10 + 2 + 1 = 13, so the edges touch.
                posY = lastSpawnTransform.localPosition.y + (bc.bounds.size.y / 2) + (roadCol.bounds.size.y / 2);
            }

            // Example: position 200 with 0.038 per point puts the piece 7.6 units right of
            // initialX.
            float posX = this.initialX + (rItem.GetPosition() * GameConstants.POINTS_PER_PIXEL_ROAD_ITEM);

            rTfm.position = Vector3.zero;
            rTfm.localPosition = new Vector3(posX, posY, 0);
            this.lastSpawnTransform = rTfm;
            currentObstacles.Add(go);

            // Each spawn adds one piece and removes at most one, so the list settles at 60.
            if (this.currentObstacles.Count > MAX_ON_SCREEN)
            {
                ObjectPool.Instance.PoolObject(currentObstacles[0]);
                currentObstacles.RemoveAt(0);
            }
            this.alreadyStarted = true;
        }

        /*
         * Jump all items and replace them at the beggingin of the race
         * This way we don't have an endless level
         */
        private void JumpAllToZero()
        {
            // Nothing moves here; it reports the piece placed before the last item, because it is
            // called before the new piece spawns.
            BoxCollider2D roadCol = this.lastSpawnTransform.GetComponent<BoxCollider2D>();
            this.OnEndOfLevelReached.Dispatch(lastSpawnTransform.position, roadCol.bounds.size.y);
        }

        private bool ShouldSpawn()
        {
            if (this.lastSpawnTransform == null)
            {
                return true;
            }
            // Example: camera y 0 with half-height 5 against a last piece at 14 gives 5 >= 4, so
            // another piece spawns.
            return this.gameCameraTransform.position.y + cameraSize.y >= this.lastSpawnTransform.position.y - offsetY;
        }

        internal void Reset()
        {
            // Moves the container back to the origin, keeping z, and pools every piece. Clearing
            // lastSpawnTransform makes the next ShouldSpawn return true, so the road restarts at y
            // 0 after road.Reset.
            this.tf.position = new Vector3(0, 0, this.tf.position.z);
            for (int i = 0; i < currentObstacles.Count; i++)
            {
                // Pool
                ObjectPool.Instance.PoolObject(this.currentObstacles[i]);
            }
            this.currentObstacles = new List<GameObject>();

            this.lastSpawnTransform = null;
            road.Reset();
        }

        internal void SetCamera(Camera cam)
        {
            this.gameCamera = cam;
            this.gameCameraTransform = this.gameCamera.GetComponent<Transform>();
            cameraSize = new Vector2(cam.orthographicSize * this.gameCamera.aspect, cam.orthographicSize);

            // Remove 5% margin on each side
            GameConstants.POINTS_PER_PIXEL_ROAD_ITEM = this.cameraSize.x / 200f;
            // This value is static and shared. Example: half-width 8 gives 0.04, then 0.038 after
            // the 5% cut.
            GameConstants.POINTS_PER_PIXEL_ROAD_ITEM -= GameConstants.POINTS_PER_PIXEL_ROAD_ITEM / 100f * 5f;

            this.initialX = this.gameCameraTransform.position.x;

        }

        public void SetRoad(Road r)
        {
            this.road = r;
        }
    }
}
