// Stand-in for Wintellect.PowerCollections' Set<T>: an unordered collection without duplicates.
// Adds ToList(), which the game calls without importing System.Linq.
using System.Collections;
using System.Collections.Generic;

namespace Wintellect.PowerCollections
{
    /// <summary>
    /// A set of items; adding an item already there does nothing.
    /// </summary>
    public class Set<T> : IEnumerable<T>
    {
        private readonly HashSet<T> items = new HashSet<T>();

        public int Count => items.Count;

        public void Add(T item) => items.Add(item);

        public void Clear() => items.Clear();

        public T[] ToArray()
        {
            T[] array = new T[items.Count];
            items.CopyTo(array);
            return array;
        }

        public List<T> ToList() => new List<T>(items);

        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
