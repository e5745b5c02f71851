/*
 * Fills the game context's container with singleton models, the game network listener, signals
 * bound so they can be injected, the commands each signal runs and a mediator for each view type.
 * The command that starts the context depends on whether this context was the first one created.
 * After mapping, postBindings finds the scene's camera, HUD and world canvas and binds them under
 * GameElements names. On removal, the network listener unbinds its handlers before the base
 * teardown runs.
 */
using UnityEngine;
using strange.extensions.context.impl;
using torverix.common;
using torverix.cross.config;
using torverix.cross.views;
using torverix.game.config;
using torverix.game.controllers;
using torverix.game.models;
using torverix.game.views;

namespace torverix.game.context
{
    /// <summary>
    /// Sets up the game bindings: models, the game network listener, the race flow from joining a
    /// room to a new car after each crash, and the game views.
    /// </summary>
    public class GameContext : SignalContext
    {
        /// <summary>
        /// Tag used to find the world canvas in postBindings; the HUD tag comes from CommonTags
        /// instead.
        /// </summary>
        private const string WORLD_CANVAS_TAG = "WorldCanvas";

        public GameContext(MonoBehaviour contextView)
            : base(contextView) { }

        protected override void mapBindings()
        {
            base.mapBindings();
            Debug.Log("Starting Game Context...");
            // Models
            injectionBinder.Bind<IRaceModel>().To<RaceModel>().ToSingleton();
            injectionBinder.Bind<IPlayerModel>().To<PlayerModel>().ToSingleton();
            injectionBinder.Bind<ILevelModel>().To<LevelModel>().ToSingleton();
            // Created on its first injection (CommonStartCommand), which starts listening.
            injectionBinder.Bind<IGameNetworkListener>().To<GameNetworkListener>().ToSingleton();

            // Signals that only have listeners
            injectionBinder.Bind<RemoveNetworkObjectSignal>().ToSingleton();
            injectionBinder.Bind<OtherPlayerUpdateSignal>().ToSingleton();
            injectionBinder.Bind<PlayerScoreUpdateSignal>().ToSingleton();
            injectionBinder.Bind<OtherPlayerScoreUpdateSignal>().ToSingleton();
            injectionBinder.Bind<GameFinishWithWinnerSignal>().ToSingleton();
            injectionBinder.Bind<UpdateBoostLevelSignal>().ToSingleton();
            injectionBinder.Bind<CameraFollowTransformSignal>().ToSingleton();
            injectionBinder.Bind<GameIsFullyReadySignal>().ToSingleton();
            injectionBinder.Bind<RoundTerminatedSignal>().ToSingleton();
            injectionBinder.Bind<StartRoundSignal>().ToSingleton();

            // Context.firstContext is the first strange context created in the run. When it is
            // this one, GameIndependentStartCommand runs before CommonStartCommand; otherwise
            // GameModuleStartCommand does. InSequence holds CommonStartCommand back until the
            // first command finishes, even if that command retains.
            if (Context.firstContext == this)
            {
                commandBinder.Bind<StartContextSignal>().To<GameIndependentStartCommand>().To<CommonStartCommand>().InSequence();
            }
            else
            {
                commandBinder.Bind<StartContextSignal>().To<GameModuleStartCommand>().To<CommonStartCommand>().InSequence();
            }

            // Start: time synced, room joined, level loaded, race built, then the car.
            commandBinder.Bind<SyncWithServerTerminatedSignal>().To<JoinRoomCommand>();
            commandBinder.Bind<LoadLevelSignal>().To<LoadLevelCommand>();
            // This binding is not InSequence, so both commands run in binding order on each
            // GameStartSignal, and CreateRaceCommand does not wait for SetupGameCamera if that
            // command retains.
            commandBinder.Bind<GameStartSignal>().To<SetupGameCamera>().To<CreateRaceCommand>();
            // With InSequence, each command waits for the one before it, so CreatePlayerCommand
            // and CreatePlayerNetworkCommand finish before ResetGameCommand and GameIsReadyCommand
            // run. The GameOver chain below repeats this order without GameIsReadyCommand.
            commandBinder.Bind<RaceIsReadySignal>().To<CreatePlayerCommand>().To<CreatePlayerNetworkCommand>()
                .To<ResetGameCommand>().To<GameIsReadyCommand>().InSequence();
            // A crash removes the car and starts a new one; the race is already ready.
            commandBinder.Bind<GameOverSignal>().To<GameOverCommand>().To<DestroyPlayerCommand>().To<DestroyPlayerNetworkCommand>()
                .To<CreatePlayerCommand>().To<CreatePlayerNetworkCommand>().To<ResetGameCommand>().InSequence();

            // Each of these signals runs one command per dispatch, and strange injects the
            // signal's values into that command.
            commandBinder.Bind<AddNetworkObjectSignal>().To<AddNetworkObjectCommand>();
            commandBinder.Bind<PlayerDeadSignal>().To<OtherPlayerDeadCommand>();
            commandBinder.Bind<PlayerTakeBonusSignal>().To<PlayerTakeBonusCommand>();
            commandBinder.Bind<PlayerPassTheStartLineSignal>().To<PlayerPassTheStartLineCommand>();
            commandBinder.Bind<SendPlayerUpdateSignal>().To<SendPlayerUpdateCommand>();
            commandBinder.Bind<ActivateBoostSignal>().To<UseBoostCommand>();
            commandBinder.Bind<RegenerateBoostSignal>().To<RegenerateBoostCommand>();
            commandBinder.Bind<MobileControllerSignal>().To<MobileControllerCommand>();
            commandBinder.Bind<CarExplosionSignal>().To<CreateCarExplosionCommand>();
            commandBinder.Bind<JumpLevelToZeroSignal>().To<JumpLevelToZeroCommand>();
            commandBinder.Bind<DynamicObjectJumpSignal>().To<DynamicObjectJumpCommand>();
            commandBinder.Bind<DynamicObjectReplaceSignal>().To<DynamicObjectReplaceCommand>();
            commandBinder.Bind<GameFinishSignal>().To<GameFinishCommand>();
            commandBinder.Bind<ReloadGameSignal>().To<ReloadGameCommand>();
            commandBinder.Bind<QuitGameSignal>().To<QuitGameCommand>();

            // A mediator of the bound type is attached when a view of that type registers with
            // this context.
            mediationBinder.Bind<CanvasView>().To<CanvasMediator>();
            mediationBinder.Bind<BonusView>().To<BonusMediator>();
            mediationBinder.Bind<BonusUIPointView>().To<BonusUIPointMediator>();
            mediationBinder.Bind<BonusUIRoundView>().To<BonusUIRoundMediator>();
            mediationBinder.Bind<BotView>().To<BotMediator>();
            mediationBinder.Bind<CameraView>().To<CameraMediator>();
            mediationBinder.Bind<CarExplosionView>().To<CarExplosionMediator>();
            mediationBinder.Bind<DynamicObjectView>().To<DynamicObjectMediator>();
            mediationBinder.Bind<GameFinishView>().To<GameFinishMediator>();
            mediationBinder.Bind<GameUIView>().To<GameUIMediator>();
            mediationBinder.Bind<InputView>().To<InputMediator>();
            mediationBinder.Bind<MobileControllerView>().To<MobileControllerMediator>();
            mediationBinder.Bind<OtherPlayerView>().To<OtherPlayerMediator>();
            mediationBinder.Bind<PlayerView>().To<PlayerMediator>();
            mediationBinder.Bind<RaceView>().To<RaceMediator>();
            mediationBinder.Bind<StartLineView>().To<StartLineMediator>();
            mediationBinder.Bind<StaticDecorView>().To<StaticDecorMediator>();
            mediationBinder.Bind<StaticObjectView>().To<StaticObjectMediator>();
            mediationBinder.Bind<TimeView>().To<TimeMediator>();
        }

        /// <summary>
        /// Binds the game scene's camera, HUD and world canvas before the views are mediated.
        /// </summary>
        protected override void postBindings()
        {
            // GetComponentInChildren searches only active objects by default, so the camera comes
            // from the first active CameraView under the context view. If there is none, this line
            // throws before any view is mediated.
            Camera gameCamera = (contextView as GameObject).GetComponentInChildren<CameraView>().GetComponent<Camera>();
            // The camera is bound both as a GameObject and as a Camera under the same name, so an
            // injection point of either type can ask for GAME_CAMERA.
            injectionBinder.Bind<GameObject>().ToValue(gameCamera.gameObject).ToName(GameElements.GAME_CAMERA);
            injectionBinder.Bind<Camera>().ToValue(gameCamera).ToName(GameElements.GAME_CAMERA);
            // FindGameObjectWithTag gives null when no active object carries the tag. The HUD
            // lookup can therefore yield null, while a missing world canvas throws on the
            // GetComponent call.
            injectionBinder.Bind<GameObject>().ToValue(GameObject.FindGameObjectWithTag(CommonTags.GAME_UI)).ToName(GameElements.GAME_UI);
            injectionBinder.Bind<RectTransform>().ToValue(GameObject.FindGameObjectWithTag(WORLD_CANVAS_TAG).GetComponent<RectTransform>()).ToName(GameElements.WORLD_CANVAS);
            // Called last, so views mediated by the base can be given the named values bound
            // above.
            base.postBindings();
        }

        public override void OnRemove()
        {
            // GetInstance returns the singleton listener, creating it if nothing had injected it
            // yet. UnbindAll runs before the base teardown.
            injectionBinder.GetInstance<IGameNetworkListener>().UnbindAll();
            base.OnRemove();
        }
    }
}
