/*
 * A class attribute that may appear several times and describes how the class is bound for
 * injection: an optional interface, a binding scope and an optional name. A constructor that omits
 * a value leaves it at its default. Scope defaults to SINGLE_CONTEXT only in the constructors that
 * take a type.
 */
using System;
using strange.extensions.injector.api;

namespace com.bribevex.Context.Game.Idiom
{
	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class Implements: Attribute
	{

		public Implements()
		{
		}

		public Implements(InjectionBindingScope scope)
		{
			this.Scope = scope;
		}

		public Implements(Type t, InjectionBindingScope scope = InjectionBindingScope.SINGLE_CONTEXT)
		{
			this.DefaultInterface = t;
			this.Scope = scope;
		}

		public Implements(InjectionBindingScope scope, object name)
		{
			this.Scope = scope;
			this.Name = name;
		}

		public Implements(Type t, InjectionBindingScope scope, object name)
		{
			this.DefaultInterface = t;
			this.Name = name;
			this.Scope = scope;
		}

		public object Name { get; set; }
		public Type DefaultInterface { get; set; }
		public InjectionBindingScope Scope { get; set; }
	}
}
