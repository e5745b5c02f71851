// Replacement for the IoC/MVCS framework: contexts (binders, startup order, removal) and the ContextView.
using System;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;

namespace strange.extensions.context.api
{
	public enum ContextKeys { CONTEXT_VIEW }

	public interface IContext
	{
		void Launch();
		void OnRemove();
	}
}

namespace strange.extensions.context.impl
{
	public abstract class Context : IContext
	{
		public static IContext firstContext;

		// The GameObject of the ContextView.
		public object contextView { get; set; }

		/// <summary>
		/// Launch is empty in this stub, and MVCSContext here does not override it; StrangeIoC's
		/// MVCSContext dispatches its start event from Launch.
		/// </summary>
		public virtual void Launch() { }
		public virtual void OnRemove() { }
	}

	public class MVCSContext : Context
	{
		public ICrossContextInjectionBinder injectionBinder { get; set; }
		public ICommandBinder commandBinder { get; set; }
		public IMediationBinder mediationBinder { get; set; }

		readonly InjectionBinder injector = new InjectionBinder();
		readonly CommandBinder commands;
		readonly MediationBinder mediation = new MediationBinder();
		readonly List<View> views = new List<View>();

		public MVCSContext(MonoBehaviour view)
		{
			contextView = view.gameObject;
			if (firstContext == null) firstContext = this;
			commands = new CommandBinder(injector);
			injectionBinder = injector;
			commandBinder = commands;
			mediationBinder = mediation;
			injector.Bind<GameObject>().ToValue(view.gameObject).ToName(ContextKeys.CONTEXT_VIEW);
			mapBindings();
			postBindings();
			Launch();
		}

		protected virtual void mapBindings() { }

		protected virtual void postBindings() { View.RegisterWaiting(this); }

		// Injects the view, adds its bound mediator (given the view), injects it and calls OnRegister.
		internal void RegisterView(View view)
		{
			view.context = this;
			views.Add(view);
			injector.Inject(view, null);
			Type m = mediation.MediatorFor(view.GetType());
			if (m == null) return;
			var mediator = (Mediator)view.gameObject.AddComponent(m);
			var self = new Dictionary<Type, object>();
			for (Type t = view.GetType(); t != typeof(MonoBehaviour); t = t.BaseType) self[t] = view;
			injector.Inject(mediator, self);
			view.mediator = mediator;
			mediator.OnRegister();
		}

		internal void RemoveView(View view)
		{
			views.Remove(view);
			view.context = null;
			Mediator m = view.mediator;
			view.mediator = null;
			if (m != null) m.OnRemove();
		}

		// Stops this context's commands, removes its views' mediators and its cross-context bindings.
		public override void OnRemove()
		{
			commands.RemoveAll();
			foreach (View v in views.ToArray()) RemoveView(v);
			injector.RemoveCrossBindings();
			if (firstContext == this) firstContext = null;
		}
	}

	public class ContextView : MonoBehaviour
	{
		public IContext context { get; set; }

		protected virtual void OnDestroy()
		{
			if (context != null) context.OnRemove();
		}
	}
}
