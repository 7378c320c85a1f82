/*
 * An untyped combo box item and a generic form whose typed Value hides the object one. Because T
 * is covariant, an item of a derived type fits a base-typed use.
 */
using System.Diagnostics.CodeAnalysis;

namespace Solar.Core.UI
{

    public interface IComboBoxItem
    {
        public object Value { get;  }
        public string DisplayValue { get; }
    }
    [SuppressMessage("Design", "CA1040:Avoid empty interfaces")]
    public interface IComboBoxItem<out T> : IComboBoxItem
    {
        public new T Value { get; }
    }
}
