using System;

/// <summary>
/// Calls a callback on each value without passing the value on. The callback is held weakly; once
/// its target is collected, values are refused.
/// </summary>
internal sealed class CallbackBinding : DelegateKeepAlive
{
    private readonly WeakReference<Action> _callback;

    public CallbackBinding(Action callback) : base(callback)
    {
        _callback = new WeakReference<Action>(callback);
    }

    public override bool TrySetValue(object value)
    {
        if (!_callback.TryGetTarget(out var callback))
            return false;

        callback();
        return true;
    }
}
