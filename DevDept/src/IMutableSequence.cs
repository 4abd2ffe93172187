using System.Collections.Generic;

/// <summary>
/// Extends a sequence source with Add, Remove, Clear and AddRange for changing its items.
/// </summary>
internal interface IMutableSequence<T> : ISequenceSource<T>
{
    void Add(T item);
    void Remove(T item);
    void Clear();
    void AddRange(IEnumerable<T> items);
}
