// Replacement for the IoC/MVCS framework: commands and the binder that runs them when a signal is dispatched.
using System;
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.signal.impl;

namespace strange.extensions.command.api
{
	public enum CommandExceptionType { NULL_BINDING }

	public class CommandException : Exception
	{
		public readonly CommandExceptionType type;
		public CommandException(string message, CommandExceptionType type) : base(message) { this.type = type; }
	}

	public interface ICommandBinding
	{
		ICommandBinding To<T>();
		ICommandBinding InSequence();
		ICommandBinding Once();
	}

	public interface ICommandBinder
	{
		ICommandBinding Bind<T>();
	}
}

namespace strange.extensions.command.impl
{
	public class Command
	{
		public IInjectionBinder injectionBinder { get; set; }
		bool retained, executing;
		Action next;

		public virtual void Execute() { }

		public void Retain() { retained = true; }

		public void Release()
		{
			retained = false;
			if (!executing) End();
		}

		// Runs the command; `next` is called once it has ended (after Execute, or at Release when retained).
		internal void Run(Action next)
		{
			this.next = next;
			executing = true;
			Execute();
			executing = false;
			if (!retained) End();
		}

		void End()
		{
			Action n = next;
			next = null;
			if (n != null) n();
		}
	}

	public class CommandBinding : ICommandBinding
	{
		readonly CommandBinder binder;
		internal readonly BaseSignal signal;
		readonly List<Type> commands = new List<Type>();
		bool sequence, once;

		internal CommandBinding(CommandBinder binder, BaseSignal signal)
		{
			this.binder = binder;
			this.signal = signal;
		}

		public ICommandBinding To<T>() { commands.Add(typeof(T)); return this; }
		public ICommandBinding InSequence() { sequence = true; return this; }
		public ICommandBinding Once() { once = true; return this; }

		internal void OnDispatch(object[] values)
		{
			if (once) binder.Remove(this);
			var byType = new Dictionary<Type, object>();
			for (int i = 0; i < values.Length; i++) byType.TryAdd(signal.types[i], values[i]);
			Type[] list = commands.ToArray();
			if (sequence) RunStep(list, 0, byType);
			else foreach (Type t in list) binder.Create(t, byType).Run(null);
		}

		void RunStep(Type[] list, int i, Dictionary<Type, object> values)
		{
			if (i < list.Length) binder.Create(list[i], values).Run(() => RunStep(list, i + 1, values));
		}
	}

	public class CommandBinder : ICommandBinder
	{
		readonly InjectionBinder injector;
		readonly List<CommandBinding> bindings = new List<CommandBinding>();

		internal CommandBinder(InjectionBinder injector) { this.injector = injector; }

		// Uses the signal's existing binding (e.g. a cross-context singleton), else binds it as a singleton here.
		public ICommandBinding Bind<T>()
		{
			if (injector.Find(typeof(T), null) == null) injector.Bind<T>().ToSingleton();
			var signal = (BaseSignal)injector.GetInstance(typeof(T));
			var b = bindings.Find(x => x.signal == signal);
			if (b == null)
			{
				b = new CommandBinding(this, signal);
				signal.dispatched += b.OnDispatch;
				bindings.Add(b);
			}
			return b;
		}

		internal Command Create(Type type, Dictionary<Type, object> values)
		{
			var c = (Command)Activator.CreateInstance(type, true);
			c.injectionBinder = injector;
			injector.Inject(c, values);
			return c;
		}

		internal void Remove(CommandBinding b)
		{
			b.signal.dispatched -= b.OnDispatch;
			bindings.Remove(b);
		}

		internal void RemoveAll()
		{
			foreach (var b in bindings.ToArray()) Remove(b);
		}
	}
}
