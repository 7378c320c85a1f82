using System.Windows.Data;

namespace Solar.Standalone.PropertyBinding
{
    /// <summary>
    /// The other end of a BindingObject: a linked binding or a callback.
    /// </summary>
    internal interface IBindingSource
    {
        bool TrySetValue(object value);

        bool TryGetValue(out object value);

        void Refresh();

        void Commit();

        BindingMode GetDefaultMode();

        bool IsReadable();
    }
}
