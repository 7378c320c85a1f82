/*
 * A list item that raises property change events and exposes an expanded flag.
 */
using System.ComponentModel;

namespace Solar.Core;

public interface IListViewItem : INotifyPropertyChanged
{
    public bool IsExpanded { get; set; }
}
