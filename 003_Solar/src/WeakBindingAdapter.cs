/*
 * Adapts a BindingObject to IBindingSource through a weak reference, reporting itself as readable
 * and two-way. Each call resolves the target again. A collected target makes reads and writes
 * return false, makes Commit do nothing, and makes Refresh throw.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Solar.Standalone.PropertyBinding;

internal sealed class WeakBindingAdapter : IBindingSource
{
    private readonly WeakReference<BindingObject> _target;

    public WeakBindingAdapter(BindingObject target)
    {
        _target = new WeakReference<BindingObject>(target);
    }

    public bool IsReadable() => true;

    public BindingMode GetDefaultMode() => BindingMode.TwoWay;

    public void Refresh()
    {
        if (!_target.TryGetTarget(out var target))
            throw new InvalidOperationException();

        // Refresh re-establishes the binding through BindByMode rather than reading a value.
        target.BindByMode();
    }

    public bool TryGetValue(out object value)
    {
        if (!_target.TryGetTarget(out var target))
        {
            value = null;
            return false;
        }
        
        // Both failure paths report false with a null value, so callers cannot tell a collected
        // adapter target from a failed read.
        if (!target.TryGetTargetValue(out var resolvedValue))
        {
            value = null;
            return false;
        }
        value = resolvedValue;
        return true;
    }

    public bool TrySetValue(object value)
    {
        if (!_target.TryGetTarget(out var target))
        {
            return false;
        }

        return target.TrySetTargetValue(value);
    }

    public void Commit()
    {
        if (!_target.TryGetTarget(out var target))
        {
            return;
        }

        // Committing ends the binding: the target is unbound rather than written to.
        target.Unbind();
    }
}
