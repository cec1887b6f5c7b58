/*
 * A class attribute, allowed once per class, that names the mediated view type.
 */
using System;

namespace com.bribevex.Context.Game.Idiom
{
	[AttributeUsage (AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public class Mediates: Attribute
	{
		public Mediates(Type t)
		{
			ViewType = t;
		}

		public Type ViewType { get; set; }
	}
}
