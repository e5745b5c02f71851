/*
 * Final step of the menu start sequence. It starts the menu music and a car sound, removes the
 * loading view, and clears the global set of items still loading. It then polls server
 * reachability through a coroutine. Each result is dispatched as a connection status. After a
 * failure the check runs again 3 seconds later, and this repeats until the server is reachable.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;
using System.Collections.Generic;
using torverix.menu.config;
using torverix.common;
using torverix.cross.models;
using System.Collections;
using torverix.cross.config;


namespace torverix.menu.controllers {
    class CommonStartCommand : Command {
        [Inject]
        public IMenuNetworkListener networkListenerForMenu { get; set; }
        [Inject]
        public INetwork network { get; set; }
        [Inject]
        public IRoutineRunner runner { get; set; }
        [Inject]
        public PlaySoundSignal playSoundSignal { get; set; }
        [Inject]
        public RemoveLoadingViewSignal removeLoadingViewSignal { get; set; }

        [Inject]
        public ChangeConnectionStatusSignal changeConnectionStatusSignal { get; set; }


        public override void Execute() {

            playSoundSignal.Dispatch(CrossSounds.MENU_MUSIC, true);
            playSoundSignal.Dispatch(CrossSounds.CAR_PASSING_1, false);

            removeLoadingViewSignal.Dispatch();
            // The first check runs at once because the wait is 0 seconds. The coroutine runs on
            // the injected runner, since a command is not a MonoBehaviour.
            runner.StartCoroutine(TestConnection(0));
            Constants.CURRENTLY_IN_LOADING.Clear();
        }

        private IEnumerator TestConnection(float time)
        {
            yield return new WaitForSeconds(time);

            Debug.Log("Test connection");
            // The status is dispatched on every result. Only a failure schedules another attempt,
            // so the polling stops after the first success.
            ConnectionTester.TestConnection(delegate (bool available, string msg) {
                changeConnectionStatusSignal.Dispatch(available);
                if (!available)
                {
                    Debug.Log(msg);
                    runner.StartCoroutine(TestConnection(3));
                }
            });
        }
    }
}
