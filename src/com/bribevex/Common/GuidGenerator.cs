using System.Threading;

namespace com.bribevex.Common
{
    /// <summary>
    /// Gives ids that are unique for the run: the object type in the high bits, a counter below.
    /// </summary>
    public static class GuidGenerator
    {
        private static long counter;

        public static long GenerateGUID(ObjectType type)
        {
            return ((long)type << 48) | Interlocked.Increment(ref counter);
        }
    }
}
