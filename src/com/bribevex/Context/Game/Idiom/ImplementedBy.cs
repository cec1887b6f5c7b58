/*
 * An interface attribute that names the default concrete type and its strange injection binding
 * scope, SINGLE_CONTEXT unless given. It is allowed once per interface and is inherited.
 */
using System;
using strange.extensions.injector.api;

namespace com.bribevex.Context.Game.Idiom
{
	[AttributeUsage (AttributeTargets.Interface, AllowMultiple = false, Inherited = true)]
	public class ImplementedBy: Attribute
	{
        public ImplementedBy(Type t, InjectionBindingScope scope = InjectionBindingScope.SINGLE_CONTEXT)
        {
            this.DefaultType = t;
            this.Scope = scope;
        }

        public Type DefaultType { get; set; }
        public InjectionBindingScope Scope { get; set; }
	}
}
