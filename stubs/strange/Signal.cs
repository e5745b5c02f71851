// Replacement for the IoC/MVCS framework: signals (typed callbacks that commands can be bound to).
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
	public abstract class BaseSignal
	{
		readonly List<Delegate> listeners = new List<Delegate>();
		// Declared value types, and a hook the command binder listens to.
		internal readonly Type[] types;
		internal event Action<object[]> dispatched;

		protected BaseSignal(params Type[] types) { this.types = types; }

		protected void Add(Delegate d)
		{
			if (d != null && !listeners.Contains(d)) listeners.Add(d);
		}

		protected void Remove(Delegate d) { listeners.Remove(d); }

		public void RemoveAllListeners() { listeners.Clear(); }

		protected Delegate[] Listeners() { return listeners.ToArray(); }

		protected void Dispatched(object[] values)
		{
			if (dispatched != null) dispatched(values);
		}
	}

	public class Signal : BaseSignal
	{
		public void AddListener(Action a) { Add(a); }
		public void RemoveListener(Action a) { Remove(a); }
		public void Dispatch()
		{
			foreach (Action a in Listeners()) a();
			Dispatched(new object[0]);
		}
	}

	public class Signal<T> : BaseSignal
	{
		public Signal() : base(typeof(T)) { }
		public void AddListener(Action<T> a) { Add(a); }
		public void RemoveListener(Action<T> a) { Remove(a); }
		public void Dispatch(T t)
		{
			foreach (Action<T> a in Listeners()) a(t);
			Dispatched(new object[] { t });
		}
	}

	public class Signal<T, U> : BaseSignal
	{
		public Signal() : base(typeof(T), typeof(U)) { }
		public void AddListener(Action<T, U> a) { Add(a); }
		public void RemoveListener(Action<T, U> a) { Remove(a); }
		public void Dispatch(T t, U u)
		{
			foreach (Action<T, U> a in Listeners()) a(t, u);
			Dispatched(new object[] { t, u });
		}
	}

	public class Signal<T, U, V> : BaseSignal
	{
		public Signal() : base(typeof(T), typeof(U), typeof(V)) { }
		public void AddListener(Action<T, U, V> a) { Add(a); }
		public void RemoveListener(Action<T, U, V> a) { Remove(a); }
		public void Dispatch(T t, U u, V v)
		{
			foreach (Action<T, U, V> a in Listeners()) a(t, u, v);
			Dispatched(new object[] { t, u, v });
		}
	}
}
