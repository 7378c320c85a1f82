/*
 * Binds one named public property of an INotifyPropertyChanged object while holding that object
 * only weakly. The constructor resolves the property by reflection. BindInternal subscribes to
 * PropertyChanged, and events for that property push the new value through UpdateTarget. Any
 * exception while reading, writing or pushing unbinds before rethrowing. After the source is
 * collected, the Try methods return false.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Solar.Standalone.PropertyBinding;

internal sealed class ObjectPropertyBinding : BindingObject
{
    private readonly string _propertyName;
    private readonly PropertyInfo _property;
    private readonly WeakReference<INotifyPropertyChanged> _source;
    /// <summary>
    /// Guards against re-entry: if pushing a value makes the source raise the same change again,
    /// the nested event is ignored.
    /// </summary>
    private bool _updatingTarget = false;
    private readonly bool _readOnly;

    public ObjectPropertyBinding(INotifyPropertyChanged source, string propertyName)
    {
        _source = new WeakReference<INotifyPropertyChanged>(source);
        _property = source.GetType().GetProperty(propertyName);
        if (_property is null)
            throw new InvalidOperationException(@"Source does not expose " + propertyName + ".");

        // GetGetMethod and GetSetMethod return only public accessors, so a property with a private
        // setter is treated as read-only.
        var getter = _property.GetGetMethod();
        if (getter is null)
            throw new InvalidOperationException(@"Source does not expose a getter.");

        _readOnly = _property.GetSetMethod() is null;
        _propertyName = propertyName;
    }

    protected internal override bool IsReadOnly => _readOnly;

    internal override bool TryGetTargetValue(out object value)
    {
        try
        {
            if (!_source.TryGetTarget(out var source))
            {
                value = null;
                return false;
            }
            value = GetValue(source);
            return true;
        }
        catch
        {
            // Unbinding first means the failing source stops sending change events before the
            // exception propagates.
            Unbind();
            throw;
        }
    }

    internal override bool TrySetTargetValue(object value)
    {
        try
        {
            if (!_source.TryGetTarget(out var source))
            {
                return false;
            }
            _property.SetValue(source, value);
            return true;
        }
        catch
        {
            Unbind();
            throw;
        }
    }

    protected override bool BindInternal()
    {
        // Subscribing needs a live source, whereas UnbindInternal simply skips a collected one.
        if (!_source.TryGetTarget(out var source))
            throw new InvalidOperationException(@"Source is missing.");

        source.PropertyChanged += PropertyChanged;
        return true;
    }

    protected override void UnbindInternal()
    {
        if (_source.TryGetTarget(out var source))
        {
            source.PropertyChanged -= PropertyChanged;
        }
    }

    private object GetValue(object source)
    {
        return _property.GetValue(source);
    }

    private void PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Only an exact name match passes. A null or empty property name does not equal any
        // resolved property name, so those events are ignored.
        if (e.PropertyName != _propertyName) return;
        if (_updatingTarget) return;

        _updatingTarget = true;
        try
        {
            // The value is read from sender, so the weak reference is not needed here.
            var newValue = GetValue(sender);
            UpdateTarget(newValue);
        }
        catch
        {
            Unbind();
            throw;
        }
        finally
        {
            _updatingTarget = false;
        }
    }
}
