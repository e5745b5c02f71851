// Replacement for the IoC/MVCS framework: views, mediators and the binder pairing them.
using System;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.context.impl;
using strange.extensions.mediation.api;

namespace strange.extensions.mediation.api
{
	public interface IMediationBinding
	{
		IMediationBinding To<T>();
	}

	public interface IMediationBinder
	{
		IMediationBinding Bind<T>();
	}
}

namespace strange.extensions.mediation.impl
{
	public class MediationBinder : IMediationBinder, IMediationBinding
	{
		readonly Dictionary<Type, Type> mediators = new Dictionary<Type, Type>();
		Type viewType;

		public IMediationBinding Bind<T>() { viewType = typeof(T); return this; }
		/// <summary>
		/// A second To for the same view type replaces the first mediator in this stub, while
		/// StrangeIoC keeps every mediator bound to the view and attaches each one.
		/// </summary>
		public IMediationBinding To<T>() { mediators[viewType] = typeof(T); return this; }

		internal Type MediatorFor(Type view)
		{
			Type m;
			return mediators.TryGetValue(view, out m) ? m : null;
		}
	}

	public class Mediator : MonoBehaviour
	{
		public virtual void OnRegister() { }
		public virtual void OnRemove() { }
	}

	public class View : MonoBehaviour
	{
		// Views waiting for a context: the ContextView object they sit under, or null for the first context.
		static readonly List<(View view, GameObject under)> waiting = new List<(View, GameObject)>();

		internal MVCSContext context;
		internal Mediator mediator;

		protected virtual void Awake() { if (context == null) FindContext(false); }
		protected virtual void Start() { if (context == null) FindContext(true); }
		protected virtual void OnEnable() { }

		protected virtual void OnDestroy()
		{
			waiting.RemoveAll(w => w.view == this);
			if (context != null) context.RemoveView(this);
		}

		void FindContext(bool starting)
		{
			ContextView cv = null;
			for (Transform t = transform; t != null && cv == null; t = t.parent) cv = t.GetComponent<ContextView>();
			MVCSContext ctx = cv != null ? cv.context as MVCSContext : starting ? Context.firstContext as MVCSContext : null;
			if (ctx != null) ctx.RegisterView(this);
			else if (cv != null || starting)
			{
				waiting.RemoveAll(w => w.view == this);
				waiting.Add((this, cv != null ? cv.gameObject : null));
			}
		}

		// Called from a context's postBindings: registers the views that were waiting for it.
		internal static void RegisterWaiting(MVCSContext ctx)
		{
			foreach (var w in waiting.ToArray())
			{
				bool mine = (object)w.under == null ? Context.firstContext == ctx : (object)w.under == ctx.contextView;
				if (!mine) continue;
				waiting.Remove(w);
				if (w.view.context == null) ctx.RegisterView(w.view);
			}
		}
	}
}
