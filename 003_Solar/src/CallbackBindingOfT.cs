using System;

/// <summary>
/// Hands each value to a callback. The callback is held weakly; once its target is collected,
/// values are refused.
/// </summary>
internal sealed class CallbackBinding<T> : DelegateKeepAlive
{
    private readonly WeakReference<Action<T>> _callback;

    public CallbackBinding(Action<T> callback) : base(callback)
    {
        _callback = new WeakReference<Action<T>>(callback);
    }

    public override bool TrySetValue(object value)
    {
        if (!_callback.TryGetTarget(out var callback))
            return false;

        callback((T)value);
        return true;
    }
}
