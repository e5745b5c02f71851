/*
 * Fits the orthographic game camera to the width of the BoxCollider2D on the object tagged
 * "Level", scaling orthographicSize so the visible width matches the collider width.
 */
using torverix.cross.controllers;
using torverix.cross.models;
using torverix.game.config;
using torverix.game.models;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace torverix.game.controllers
{
    public class SetupGameCamera : Command
    {
        [Inject(GameElements.GAME_CAMERA)]
        public Camera gameCamera { get; set; }


        public override void Execute()
        {
            GameObject level = GameObject.FindGameObjectWithTag("Level");
            BoxCollider2D box = level.GetComponent<BoxCollider2D>();
            if (box == null)
            {
                throw new UnityException("A BoxCollider2D is missing on the GameObject with tag 'Level'. You have to add one to permit camera auto-sizing.");
            }

            float width = box.bounds.size.x;
            float camHeight = 2f * gameCamera.orthographicSize;
            float camWidth = camHeight * gameCamera.aspect;

            // This reduces to width / camWidth. For example, a collider 20 wide and a camera view
            // 10 wide give 2, which doubles orthographicSize and so doubles the visible width.
            float autoCamSizeRatio = 100 / camWidth * width / 100;

            gameCamera.orthographicSize *= autoCamSizeRatio;


        }
    }
}
