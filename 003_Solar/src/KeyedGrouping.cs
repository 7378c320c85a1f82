/*
 * Pairs a key with an element sequence as an IGrouping. The sequence is kept as given, not copied,
 * and each enumeration reads it again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

internal sealed class KeyedGrouping<TKey, TElement> : IGrouping<TKey, TElement>
{
    private readonly IEnumerable<TElement> _elements;
    private readonly TKey _key;

    public KeyedGrouping(TKey key, IEnumerable<TElement> elements)
    {
        _key = key;
        _elements = elements;
    }

    public TKey Key => _key;

    public IEnumerator<TElement> GetEnumerator()
    {
        return _elements.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return ((IEnumerable)_elements).GetEnumerator();
    }
}
