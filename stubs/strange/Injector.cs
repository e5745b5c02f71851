// Replacement for the IoC/MVCS framework: the injection binder (bindings, instances, property injection).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using strange.extensions.injector.api;

namespace strange.extensions.injector.api
{
	public enum InjectionBindingScope { SINGLE_CONTEXT, CROSS_CONTEXT }

	public class InjectionException : Exception
	{
		public InjectionException(string message) : base(message) { }
	}

	public interface IInjectionBinding
	{
		IInjectionBinding To<T>();
		IInjectionBinding ToValue(object value);
		IInjectionBinding ToSingleton();
		IInjectionBinding ToName(object name);
		IInjectionBinding CrossContext();
	}

	public interface IInjectionBinder
	{
		IInjectionBinding Bind<T>();
		object GetInstance(Type type, object name = null);
		T GetInstance<T>(object name = null);
		void Unbind<T>(object name = null);
	}

	public interface ICrossContextInjectionBinder : IInjectionBinder { }
}

namespace strange.extensions.injector.impl
{
	public class InjectionBinding : IInjectionBinding
	{
		internal readonly InjectionBinder binder;
		internal readonly Type type;
		internal Type implType;
		internal object name;
		internal bool singleton, hasValue, cross;
		internal object value, instance;

		internal InjectionBinding(InjectionBinder binder, Type type)
		{
			this.binder = binder;
			this.type = implType = type;
		}

		internal bool Matches(Type t, object n) { return type == t && Equals(name, n); }

		public IInjectionBinding To<T>() { implType = typeof(T); return this; }

		public IInjectionBinding ToValue(object value)
		{
			this.value = value;
			hasValue = true;
			if (value != null) binder.Inject(value, null);
			return this;
		}

		public IInjectionBinding ToSingleton() { singleton = true; return this; }

		public IInjectionBinding ToName(object name) { this.name = name; return this; }

		public IInjectionBinding CrossContext()
		{
			if (!cross) binder.MoveToCross(this);
			return this;
		}

		// Instances are made and injected by the binder of the context that made the binding.
		internal object Get()
		{
			if (hasValue) return value;
			if (!singleton) return binder.Create(implType);
			if (instance == null)
			{
				instance = Activator.CreateInstance(implType, true);
				binder.Inject(instance, null);
			}
			return instance;
		}
	}

	public class InjectionBinder : ICrossContextInjectionBinder
	{
		// Bindings marked CrossContext, seen by every context after its own.
		static readonly List<InjectionBinding> crossBindings = new List<InjectionBinding>();
		static readonly Dictionary<Type, PropertyInfo[]> injectPoints = new Dictionary<Type, PropertyInfo[]>();
		static readonly Dictionary<Type, MethodInfo[]> postConstructs = new Dictionary<Type, MethodInfo[]>();

		readonly List<InjectionBinding> bindings = new List<InjectionBinding>();

		public IInjectionBinding Bind<T>()
		{
			var b = new InjectionBinding(this, typeof(T));
			bindings.Add(b);
			return b;
		}

		internal void MoveToCross(InjectionBinding b)
		{
			b.cross = true;
			bindings.Remove(b);
			crossBindings.Add(b);
		}

		// The newest binding of a key wins; older ones of that key are dropped.
		static InjectionBinding Newest(List<InjectionBinding> list, Type type, object name)
		{
			int i = list.FindLastIndex(b => b.Matches(type, name));
			if (i < 0) return null;
			var found = list[i];
			list.RemoveAll(b => b != found && b.Matches(type, name));
			return found;
		}

		internal InjectionBinding Find(Type type, object name)
		{
			return Newest(bindings, type, name) ?? Newest(crossBindings, type, name);
		}

		public object GetInstance(Type type, object name = null)
		{
			var b = Find(type, name);
			if (b == null)
				throw new InjectionException("No binding for " + type.FullName + (name == null ? "" : " named " + name));
			return b.Get();
		}

		public T GetInstance<T>(object name = null) { return (T)GetInstance(typeof(T), name); }

		public void Unbind<T>(object name = null)
		{
			bindings.RemoveAll(b => b.Matches(typeof(T), name));
			crossBindings.RemoveAll(b => b.binder == this && b.Matches(typeof(T), name));
		}

		internal void RemoveCrossBindings() { crossBindings.RemoveAll(b => b.binder == this); }

		internal object Create(Type type)
		{
			object o = Activator.CreateInstance(type, true);
			Inject(o, null);
			return o;
		}

		// Sets the [Inject] properties (unnamed ones from `values` first, by exact type), then runs [PostConstruct].
		internal void Inject(object target, Dictionary<Type, object> values)
		{
			Type t = target.GetType();
			PropertyInfo[] props;
			MethodInfo[] posts;
			if (!injectPoints.TryGetValue(t, out props))
			{
				props = injectPoints[t] = t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
					.Where(p => p.GetCustomAttribute<Inject>(true) != null).ToArray();
				postConstructs[t] = t.GetMethods(BindingFlags.Public | BindingFlags.Instance)
					.Where(m => m.GetCustomAttribute<PostConstruct>(true) != null).ToArray();
			}
			posts = postConstructs[t];
			foreach (var p in props)
			{
				object name = p.GetCustomAttribute<Inject>(true).name;
				object v;
				if (name != null || values == null || !values.TryGetValue(p.PropertyType, out v))
					v = GetInstance(p.PropertyType, name);
				p.SetValue(target, v);
			}
			foreach (var m in posts) m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
}
