/*
 * Base for write-only binding sources built around a callback delegate. It reports one-way mode
 * and rejects reads. The constructor stores the delegate in a static ConditionalWeakTable keyed by
 * the delegate's target object, so the delegate lives as long as that target does. Subclasses
 * supply TrySetValue.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Data;
using Solar.Standalone.PropertyBinding;

internal abstract class DelegateKeepAlive : IBindingSource
{
    /// <summary>
    /// The table does not keep keys alive. Each instance built for the same target adds one more
    /// entry to that target's list, and entries leave only when the target is collected.
    /// </summary>
    private static ConditionalWeakTable<object, List<Delegate>> _keepAlive = new ConditionalWeakTable<object, List<Delegate>>();

    protected DelegateKeepAlive(Delegate callback)
    {
        KeepAlive(callback);
    }

    public abstract bool TrySetValue(object value);

    public bool IsReadable() => false;

    public BindingMode GetDefaultMode() => BindingMode.OneWay;

    public void Refresh()
    {
        throw new NotImplementedException();
    }

    public bool TryGetValue(out object value)
    {
        throw new InvalidOperationException();
    }

    public void Commit()
    {
        throw new NotImplementedException();
    }

    protected static Exception CreateUnboundException()
    {
        return new InvalidOperationException();
    }

    private static void KeepAlive(Delegate callback)
    {
        var target = callback.Target;
        // A static method's delegate has no target to tie it to, so it is rejected.
        if (target == null)
            throw CreateUnboundException();

        _keepAlive.GetOrCreateValue(target).Add(callback);
    }
}
