// Replacement for the IoC/MVCS framework: the injection attributes.
using System;

[AttributeUsage(AttributeTargets.Property)]
public class Inject : Attribute
{
	public readonly object name;
	public Inject() { }
	public Inject(object name) { this.name = name; }
}

[AttributeUsage(AttributeTargets.Method)]
public class PostConstruct : Attribute { }

[AttributeUsage(AttributeTargets.Class)]
public class Implements : Attribute
{
	public readonly Type type;
	public readonly strange.extensions.injector.api.InjectionBindingScope scope;
	public Implements(Type type, strange.extensions.injector.api.InjectionBindingScope scope)
	{
		this.type = type;
		this.scope = scope;
	}
}
