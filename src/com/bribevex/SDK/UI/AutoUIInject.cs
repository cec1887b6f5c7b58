using System;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// Marks a field to be filled from the view's node tree: the node at Path (the field's name
    /// anywhere below when no path is given); for an array field each '?' in Path is replaced by
    /// Start .. Start + Count - 1.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class AutoUIInject : Attribute
    {
        public readonly string Path;
        public readonly int Start;
        public readonly int Count;

        public AutoUIInject()
        {
        }

        public AutoUIInject(string path)
        {
            Path = path;
        }

        public AutoUIInject(string path, int start, int count)
        {
            Path = path;
            Start = start;
            Count = count;
        }
    }
}
