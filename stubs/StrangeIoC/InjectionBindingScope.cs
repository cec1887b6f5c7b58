// Stand-in for StrangeIoC's InjectionBindingScope (strange.extensions.injector.api).
namespace strange.extensions.injector.api
{
    /// <summary>Where a binding is visible; the game names only SINGLE_CONTEXT.</summary>
    public enum InjectionBindingScope
    {
        SINGLE_CONTEXT
    }
}
