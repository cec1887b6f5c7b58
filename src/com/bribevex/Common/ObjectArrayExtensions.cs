namespace com.bribevex.Common
{
    /// <summary>
    /// Reads typed values out of a screen's show parameters.
    /// </summary>
    public static class ObjectArrayExtensions
    {
        /// <summary>
        /// The value at index when the array has one of type T there, else defaultValue.
        /// </summary>
        public static T GetParam<T>(this object[] args, int index, T defaultValue)
        {
            if (args == null || index >= args.Length || !(args[index] is T))
            {
                return defaultValue;
            }
            return (T)args[index];
        }
    }
}
