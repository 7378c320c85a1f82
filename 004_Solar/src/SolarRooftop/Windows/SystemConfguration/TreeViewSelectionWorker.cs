/*
 * Keeps a multi-selection for a TreeView, which selects one item itself: each change of its
 * selected item toggles that item in SelectedItems while Ctrl is held, or replaces the list
 * otherwise, then passes the tree's event on.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SolarRooftop.Windows.SystemConfguration
{
    /// <summary>
    /// Several items of a tree are selected by holding Ctrl while clicking; a click without it
    /// selects the one item.
    /// </summary>
    internal class TreeViewSelectionWorker<T> where T : class
    {
        public TreeViewSelectionWorker(TreeView treeView)
        {
            treeView.SelectedItemChanged += TreeView_SelectedItemChanged;
        }

        public event RoutedPropertyChangedEventHandler<object> SelectionChanged;

        public List<T> SelectedItems { get; } = new List<T>();

        public void ResetSelection()
        {
            SelectedItems.Clear();
        }

        private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if ((Keyboard.Modifiers & ModifierKeys.Control) == 0)
            {
                SelectedItems.Clear();
            }

            // Without Ctrl the list was just emptied, so the item is added; with Ctrl, an item
            // already listed is dropped instead. A value that is not T, such as null, adds
            // nothing.
            if (e.NewValue is T item && !SelectedItems.Remove(item))
            {
                SelectedItems.Add(item);
            }

            SelectionChanged?.Invoke(sender, e);
        }
    }
}
