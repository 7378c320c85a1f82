/*
 * Abstract base for one end of a value binding. A subclass reads and writes its own value and,
 * through BindInternal and UnbindInternal, listens for changes. A To overload stores the other
 * end, a callback or another BindingObject, as the handler and binds by mode. TwoWay, OneWay and
 * OneWayToSource run Bind, which refreshes the handler, marks the binding bound and copies the
 * first value, while OneTime only copies. A Default mode resolves to OneWay for a read-only end
 * and otherwise to the handler's mode. Unbind commits the handler for TwoWay and OneWayToSource,
 * then detaches the subclass.
 */
using System.Windows;
using System;
using System.Windows.Data;
using System.Runtime.CompilerServices;

namespace Solar.Standalone.PropertyBinding
{
    public abstract class BindingObject
    {
        BindingMode _mode = BindingMode.Default;
        bool _isBound;

        /// <summary>
        /// This is the other end of the binding. A To call must set it before binding, since mode
        /// resolution, refresh and every value copy go through it.
        /// </summary>
        IBindingSource _handler;

        protected BindingObject()
        {
        }

        protected internal abstract bool IsReadOnly { get; }

        /// <summary>
        /// These read and write this object's own value; the handler is the other end.
        /// </summary>
        internal abstract bool TryGetTargetValue(out object value);

        internal abstract bool TrySetTargetValue(object value);

        /// <summary>
        /// The handler is refreshed first, then the binding is marked bound, then the first value
        /// is copied.
        /// </summary>
        public void Bind()
        {
            bindToHandler();
            BindByMode();
            updateInitialValue();
        }

        private BindingMode getMode()
        {
            if (_mode == BindingMode.Default) return getDefaultMode();
            return _mode;
        }

        private BindingMode getDefaultMode()
        {
            const BindingMode readOnlyDefault = BindingMode.OneWay;
            if (IsReadOnly) return readOnlyDefault;

            return _handler.GetDefaultMode();
        }

        /// <summary>
        /// _mode stays as it is, Default unless an earlier To set it, so the callback handler's
        /// default mode decides the direction.
        /// </summary>
        public BindingObject To(Action callback)
        {
            _handler = new CallbackBinding(callback);
            bind();
            return this;
        }

        public BindingObject To<T>(Action<T> callback)
        {
            _handler = new CallbackBinding<T>(callback);
            bind();
            return this;
        }

        public BindingObject To(BindingObject target, BindingMode mode = BindingMode.Default)
        {
            // _mode is set first because connectTo both checks it and resolves it.
            _mode = mode;
            connectTo(target);
            bind();
            return this;
        }

        public void Unbind()
        {
            if (!_isBound) return;
            // _isBound is cleared before the handler is committed, so a second call, even one made
            // during the commit, returns at once.
            _isBound = false;
            unbindHandler();
            UnbindInternal();
        }

        protected virtual bool BindInternal()
        {
            return true;
        }

        protected virtual void UnbindInternal()
        {
        }

        /// <summary>
        /// Subclasses call this when their value changes; a handler that refuses the value unbinds
        /// this end.
        /// </summary>
        protected void UpdateTarget(object? newValue)
        {
            var success = _handler.TrySetValue(newValue);
            if (!success)
            {
                Unbind();
            }
        }

        private void connectTo(BindingObject target)
        {
            // Checks the target for read-only before anything is changed; only a OneWayToSource
            // binding, which just reads the target, may link to a read-only one.
            if (target.IsReadOnly && _mode != BindingMode.OneWayToSource) throw new InvalidOperationException("Cannot set target, it is read-only.");

            // The handler is set before the switch because a Default mode may resolve through
            // _handler.GetDefaultMode().
            _handler = new WeakBindingAdapter(target);
            BindingMode targetBindingMode;

            // The target mirrors this end: a.To(b, OneWay) has a push to b, while b becomes
            // OneWayToSource with a handler back to a. TwoWay stays TwoWay on both ends.
            switch (getMode())
            {
                case BindingMode.TwoWay:
                    targetBindingMode = BindingMode.TwoWay;
                    break;
                case BindingMode.OneWay:
                    targetBindingMode = BindingMode.OneWayToSource;
                    break;
                case BindingMode.OneTime:
                    // OneTime leaves the target's mode and handler untouched.
                    return;
                case BindingMode.OneWayToSource:
                    targetBindingMode = BindingMode.OneWay;
                    break;
                case BindingMode.Default:
                default:
                    throw notSupported();
            }

            target._mode = targetBindingMode;
            target._handler = new WeakBindingAdapter(this);  // setting the connection
        }

        private static Exception notSupported()
        {
            return new InvalidOperationException("Binding not supported.");
        }

        /// <summary>
        /// TwoWay, OneWay and OneTime push this end's value to a readable handler, while
        /// OneWayToSource pulls the handler's value into this end.
        /// </summary>
        private void updateInitialValue()
        {
            switch (getMode())
            {
                case BindingMode.TwoWay:
                case BindingMode.OneWay:
                case BindingMode.OneTime:
                    if (_handler.IsReadable())
                    {
                        updateTarget();
                    }

                    break;
                case BindingMode.OneWayToSource:
                    updateSource();
                    break;
                case BindingMode.Default:
                default:
                    throw notSupported();
            }
        }
        /// <summary>
        /// A failure in this first pull throws instead of unbinding.
        /// </summary>
        private void updateSource()
        {
            if (!this._handler.TryGetValue(out var value))
            {
                throw new InvalidOperationException("Setting handler does not allow getting a value.");
            }

            var success = TrySetTargetValue(value);

            if (!success)
            {
                throw new InvalidOperationException("Failed to set the handler's value.");
            }
        }

        /// <summary>
        /// A refused first value is ignored here, whereas UpdateTarget unbinds on refusal.
        /// </summary>
        private void updateTarget()
        {
            var firstValue = getValue();

            _handler.TrySetValue(firstValue);
        }

        private object? getValue()
        {
            var success = TryGetTargetValue(out var value);

            if (!success)
            {
                throw new InvalidOperationException();
            }

            return value;
        }

        /// <summary>
        /// OneTime skips Bind, so on a fresh object _isBound stays false and a later Unbind does
        /// nothing.
        /// </summary>
        private void bind()
        {
            switch (getMode())
            {
                case BindingMode.TwoWay:
                case BindingMode.OneWay:
                case BindingMode.OneWayToSource:
                    Bind();
                    break;
                case BindingMode.OneTime:
                    updateInitialValue();
                    break;
                case BindingMode.Default:
                default:
                    throw notSupported();
            }
        }

        private void bindToHandler()
        {
            switch (getMode())
            {
                case BindingMode.TwoWay:
                case BindingMode.OneWayToSource:
                    this._handler.Refresh();
                    break;
                case BindingMode.OneWay:
                case BindingMode.OneTime:
                    break;
                case BindingMode.Default:
                default:
                    throw notSupported();
            }
        }

        private void unbindHandler()
        {
            switch (getMode())
            {
                case BindingMode.TwoWay:
                case BindingMode.OneWayToSource:
                    this._handler.Commit();
                    break;
                case BindingMode.OneWay:
                case BindingMode.OneTime:
                    break;
                case BindingMode.Default:
                default:
                    throw notSupported();
            }
        }

        internal void BindByMode()
        {
            switch (getMode())
            {
                case BindingMode.TwoWay:
                    // Only TwoWay and OneWay listen for changes on this end; OneTime and
                    // OneWayToSource attach nothing, but are marked bound so Unbind still commits
                    // the handler.
                    this._isBound = BindInternal();
                    break;
                case BindingMode.OneWay:
                    this._isBound = BindInternal();
                    break;
                case BindingMode.Default:
                default:
                    throw notSupported();
                case BindingMode.OneTime:
                case BindingMode.OneWayToSource:
                    this._isBound = true;
                    break;
            }
        }
    }
}
