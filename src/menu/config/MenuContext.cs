/*
 * Sets up the dependency bindings for the menu. It binds the login flow signals to their commands
 * and the menu views to their mediators. The start sequence depends on whether this is the first
 * context created. If it is, the context binds the shared model and the load signal itself and
 * starts with MenuIndependentStartCommand. If not, it starts with MenuModuleStartCommand and
 * destroys the object tagged as independent.
 */
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;
using strange.extensions.injector.api;
using torverix.cross.controllers;
using torverix.menu.controllers;
using torverix.cross.models;
using torverix.common;
using torverix.menu.views;
using torverix.cross.views;

namespace torverix.menu.config
{
    public class MenuContext : SignalContext
    {
        public MenuContext(MonoBehaviour contextView)
            : base(contextView) { }

        protected override void mapBindings()
        {
            base.mapBindings();
            Debug.Log("Starting Menu Context...");
            // Signals
            injectionBinder.Bind<PlayerLoggedSignal>().ToSingleton();

            injectionBinder.Bind<IMenuNetworkListener>().To<MenuNetworkListener>();
            injectionBinder.Bind<ChangeConnectionStatusSignal>().ToSingleton();


            // Only the first context binds ICrossModel and LoadContextSignal. In the other branch
            // this context does not bind them.
            if (Context.firstContext == this)
            {
                injectionBinder.Bind<ICrossModel>().To<CrossModel>().ToSingleton();
                injectionBinder.Bind<LoadContextSignal>().ToSingleton();
                // InSequence runs the commands in order, so CommonStartCommand always runs after
                // the context-specific start command.
                commandBinder.Bind<StartContextSignal>().To<MenuIndependentStartCommand>().To<CommonStartCommand>().InSequence();
            }
            else
            {
                commandBinder.Bind<StartContextSignal>().To<MenuModuleStartCommand>().To<CommonStartCommand>().InSequence();
            }

            // PlayerLoggedSignal's values (bool, string, int) are injected by type into
            // LoginResponseCommand's properties.
            commandBinder.Bind<PlayerLoggedSignal>().To<LoginResponseCommand>();
            commandBinder.Bind<LoginToServerSignal>().To<LoginToServerCommand>();
            commandBinder.Bind<CreateCarDecorationSignal>().To<CarEmitterCommand>();

            mediationBinder.Bind<HomeView>().To<HomeMediator>();
            mediationBinder.Bind<CanvasView>().To<CanvasMediator>();
            mediationBinder.Bind<AboutView>().To<AboutMediator>();
            mediationBinder.Bind<OptionsView>().To<OptionsMediator>();
            mediationBinder.Bind<CarDecorationView>().To<CarDecorationMediator>();


        }

        protected override void postBindings()
        {
            if (Context.firstContext != this)
            {
                // When the menu is not the first context, the object tagged INDEPENDENT_TAG is
                // destroyed before the base post-binding step runs.
                Object.Destroy(GameObject.FindGameObjectWithTag(CommonTags.INDEPENDENT_TAG));
            }

            base.postBindings();
        }
    }
}
