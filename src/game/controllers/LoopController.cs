/*
 * Injected controller that, once constructed, subscribes to the button and axis input signals and
 * starts a coroutine on the routine runner. The coroutine yields once per frame, at end of frame,
 * for as long as stopMe is false.
 */
using UnityEngine;
using System.Collections;
using torverix.cross.models;
using torverix.common;
using torverix.game.models;

namespace torverix.game.controllers
{
    class LoopController
    {
        [Inject]
        public IRoutineRunner runner { get; set; }

        [Inject]
        public InputButtonSignal inputButtonSignal { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public InputAxisSignal inputAxisSignal { get; set; }

        bool stopMe = false;

        /// <summary>
        /// PostConstruct runs after injection, so the runner and both signals are already set when
        /// Start uses them.
        /// </summary>
        [PostConstruct]
        public void Start(){
            inputButtonSignal.AddListener(OnInputButtons);
            inputAxisSignal.AddListener(OnInputAxis);
            runner.StartCoroutine(Loop());
        }



        void OnInputButtons(int keyEvent, bool state){
            if (keyEvent == torverix.cross.controllers.InputEvents.JUMP)
            {
            }
        }

        void OnInputAxis(int keyEvent, float level){
        }

        IEnumerator Loop(){
            while (!stopMe) {
                yield return new WaitForEndOfFrame ();
            }
        }

    }
}
