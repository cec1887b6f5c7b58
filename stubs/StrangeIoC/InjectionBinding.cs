// Stand-in for StrangeIoC's InjectionBinding (strange.extensions.injector.impl).
namespace strange.extensions.injector.impl
{
    /// <summary>The value that a bound type gives.</summary>
    public class InjectionBinding
    {
        internal object Value { get; private set; }

        public InjectionBinding ToValue(object value)
        {
            Value = value;
            return this;
        }
    }
}
