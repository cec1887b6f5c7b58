/*
 * A repeatable, inherited class attribute that names a mediator type.
 */
using System;

namespace com.bribevex.Context.Game.Idiom
{
	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class MediatedBy: Attribute
	{
		public MediatedBy(Type t)
		{
			MediatorType = t;
		}

		public Type MediatorType { get; set; }
	}
}
