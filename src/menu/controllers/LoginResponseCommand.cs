/*
 * Handles the server's login reply. On success it stores the player name and ID in the shared
 * model. It also saves the name in the options model and persistent storage under
 * "PLAYER_NAME_KEY", then asks for the game screen to load. A failed login leaves everything
 * unchanged.
 */
using UnityEngine;
using strange.extensions.command.impl;
using torverix.menu.config;
using torverix.common;
using torverix.cross.models;




namespace torverix.menu.controllers {
    public class LoginResponseCommand : Command {

        [Inject]
        public bool responseStatus { get; set; }
        [Inject]
        public string namePlayer { get; set; }
        [Inject]
        public ICrossModel crossModel { get; set; }
        [Inject]
        public IOptionsModel optionModel { get; set; }
        [Inject]
        public IDataStorage storage { get; set; }
        [Inject]
        public int ID { get; set; }

        [Inject]
        public LoadContextSignal loadContextSignal { get; set; }

        public override void Execute() {
            if (responseStatus) {
                this.crossModel.Name = this.namePlayer;
                this.crossModel.ID = ID;

                optionModel.PlayerName = namePlayer;
                storage.set("PLAYER_NAME_KEY", optionModel.PlayerName);



                // An exception thrown while the game context loads is logged, not rethrown, so
                // Execute still returns normally.
                try {
                    this.loadContextSignal.Dispatch(CommonScreens.GAME, false);
                } catch (System.Exception e) {
                    Debug.Log(e);
                }
            }
        }
    }
}
