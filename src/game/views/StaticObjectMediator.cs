/*
 * Connects an object view to the camera, the race height and network removal. When registered, it
 * gives the view the camera and race height and turns the view's viewport-exit and too-far events
 * into DynamicObjectJumpSignal. Game over dispatches DynamicObjectReplaceSignal for the view's
 * transform. RemoveNetworkObjectSignal reaches every such mediator, so each one compares IDs and
 * destroys only its own object.
 */
using torverix.common;
using torverix.game.config;
using torverix.game.models;
using strange.extensions.signal.impl;
using UnityEngine;

namespace torverix.game.views
{
    public class StaticObjectMediator : strange.extensions.mediation.impl.Mediator
    {
        [Inject]
        public StaticObjectView view { get; set; }

	    [Inject(GameElements.GAME_CAMERA)]
	    public Camera gameCamera { get; set; }

        [Inject]
        public GameOverSignal gameOverSignal { get; set; }

        [Inject]
        public JumpLevelToZeroSignal jumpLevelToZeroSignal { get; set; }

        [Inject]
        public DynamicObjectJumpSignal dynamicObjectJumpSignal { get; set; }

        [Inject]
        public DynamicObjectReplaceSignal dynamicObjectReplaceSignal { get; set; }

        [Inject]
        public RemoveNetworkObjectSignal removeNetworkObjectSignal { get; set; }

        [Inject] public IRaceModel raceModel { get; set; }
	    
        public override void OnRegister()
        {
	        this.view.SetCamera(gameCamera);
            this.view.SetRaceHeight(this.raceModel.RaceHeight);
            
            this.view.OnViewportExit.AddListener(this.OnViewportExit);
            this.view.OnTooFarSignal.AddListener(this.OnTooFar);
            
            removeNetworkObjectSignal.AddListener(this.OnRemoveObject);
            gameOverSignal.AddListener(this.OnGameOver);
        }

        public override void OnRemove()
        {
            this.view.OnViewportExit.RemoveListener(this.OnViewportExit);
            this.view.OnTooFarSignal.RemoveListener(this.OnTooFar);
            
            removeNetworkObjectSignal.RemoveListener(this.OnRemoveObject);
            gameOverSignal.RemoveListener(this.OnGameOver);
        }

        public void OnGameOver()
        {
            this.dynamicObjectReplaceSignal.Dispatch(this.view.GetTransform());
        }
        
        private void OnViewportExit()
        {
            // true marks a viewport exit; in DynamicObjectView that event comes from Jump, which
            // raises initialDeltaY by raceHeight.
            this.dynamicObjectJumpSignal.Dispatch(this.view.GetTransform(), true);
        }

        private void OnTooFar()
        {
            // false marks the too-far event, which DynamicObjectView.JumpDown raises while
            // lowering initialDeltaY.
            this.dynamicObjectJumpSignal.Dispatch(this.view.GetTransform(), false);
        }

        private void OnRemoveObject(int ID, GameElementType type)
        {
            if (this.view.ID == ID)
            {
                // Only the ID is compared; the element type is not checked.
                Destroy(this.gameObject);
            }
        }
    }
}
