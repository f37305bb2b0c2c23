using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Common.Infrastructure.Common.Collections
{
    /// <summary>
    /// A set that several threads can fill, read and empty at once.
    /// </summary>
    public class ConcurrentHashSet<T> : IEnumerable<T>
    {
        private readonly ConcurrentDictionary<T, byte> _items = new ConcurrentDictionary<T, byte>();

        public bool TryAdd(T item) => _items.TryAdd(item, 0);

        public bool TryRemove(T item) => _items.TryRemove(item, out _);

        public void Clear() => _items.Clear();

        public IEnumerator<T> GetEnumerator() => _items.Keys.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
