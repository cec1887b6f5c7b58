// Stand-in for StrangeIoC's [Inject] attribute (global namespace, as in StrangeIoC): marks a
// property or field to be filled by the injection binder.
using System;

/// <summary>
/// Marks a member the context fills: from the signal's arguments (by type, in order) for a
/// command, from the view for its mediator, otherwise from the injection bindings (by type).
/// </summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
public class Inject : Attribute
{
}
