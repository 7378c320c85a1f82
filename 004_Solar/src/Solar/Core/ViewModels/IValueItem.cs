/*
 * IValueItem is a settable double with change notification. IRangeItem adds an enabled flag, and
 * IColorItem adds a WPF color.
 */
using System.ComponentModel;

namespace Solar.Core.ViewModels
{
    public interface IValueItem : INotifyPropertyChanged
    {
        public double Value { get; set; }
    }
    public interface IRangeItem : IValueItem, INotifyPropertyChanged
    {
        public bool IsEnabled { get; }
    }
    public interface IColorItem : IValueItem, INotifyPropertyChanged
    {
        public System.Windows.Media.Color Color { get; set; }
    }
}
