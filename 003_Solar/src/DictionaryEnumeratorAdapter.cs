/*
 * Exposes a generic key/value enumerator as a non-generic IDictionaryEnumerator by forwarding
 * movement to the inner enumerator and boxing its current pair.
 */
using System.Collections;
using System.Collections.Generic;

internal sealed class DictionaryEnumeratorAdapter<TKey, TValue> : IDictionaryEnumerator
{
    private IEnumerator<KeyValuePair<TKey, TValue>> _inner;

    public DictionaryEnumeratorAdapter(IEnumerator<KeyValuePair<TKey, TValue>> inner)
    {
        _inner = inner;
    }

    public DictionaryEntry Entry => new DictionaryEntry(_inner.Current.Key, _inner.Current.Value);

    public object Key => _inner.Current.Key;

    public object Value => _inner.Current.Value;

    /// <summary>
    /// The non-generic view yields boxed DictionaryEntry values, which is the item type
    /// IDictionaryEnumerator consumers expect.
    /// </summary>
    public object Current => Entry;

    public bool MoveNext()
    {
        return _inner.MoveNext();
    }

    public void Reset()
    {
        _inner.Reset();
    }
}
