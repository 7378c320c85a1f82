/*
 * Starts a fluent binding on one named property of any change-notifying source, used as
 * source.Binding(name).To(...).
 */
using System.Windows;
using System.ComponentModel;

namespace Solar.Standalone.PropertyBinding
{
    public static class NotifyPropertyChangedExtensions
    {
        public static BindingObject Binding(this INotifyPropertyChanged source, string propertyName)
        {
            return new ObjectPropertyBinding(source, propertyName);
        }
    }
}
