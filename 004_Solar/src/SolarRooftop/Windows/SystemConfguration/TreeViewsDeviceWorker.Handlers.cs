/*
 * Key and context menu handling for the configuration tree. Delete removes the selected items, and
 * Ctrl+D or the menu duplicates them. Each such change raises OnDatabaseChanged so the owner can
 * store the configuration. Duplication runs over a snapshot of the selection, renumbers once at
 * the end, and logs any failure instead of throwing.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Solar.Core;

namespace SolarRooftop.Windows.SystemConfguration
{
    internal partial class TreeViewsDeviceWorker
    {
        /// <summary>
        /// Delete deletes the selected items; Ctrl+D duplicates them to their alike parents.
        /// </summary>
        private void treeView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                DeleteItemInv();
            }
            else if (e.Key == Key.D && (Keyboard.Modifiers & ModifierKeys.Control) != 0)
            {
                DuplicateSelected();
            }
            else
            {
                // Other keys are left unhandled, so the tree's own key handling still sees them,
                // and no change is reported.
                return;
            }

            e.Handled = true;
            OnDatabaseChanged?.Invoke();
        }

        /// <summary>
        /// A right click selects the item under the mouse and offers to duplicate or delete it.
        /// </summary>
        private void treeView_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The original source may be text inside the item, so the search walks up to its tree
            // item; a click outside any item shows no menu.
            var treeViewItem = _FindAncestor<TreeViewItem>(e.OriginalSource as DependencyObject);
            if (treeViewItem == null)
            {
                return;
            }

            // Selecting first makes the menu act on the item that was clicked.
            treeViewItem.IsSelected = true;
            var duplicate = new MenuItem { Header = "Duplicate" };
            duplicate.Click += (s, a) => { DuplicateSelected(); OnDatabaseChanged?.Invoke(); };
            var delete = new MenuItem { Header = "Delete" };
            delete.Click += (s, a) => { DeleteItemInv(); OnDatabaseChanged?.Invoke(); };
            // A fresh menu is set on each right click, replacing any earlier one, so a handler is
            // never attached twice.
            treeViewItem.ContextMenu = new ContextMenu { Items = { duplicate, delete } };
        }

        internal void DuplicateSelected()
        {
            try
            {
                // The selection is copied to a list, so the loop runs over a fixed set even if
                // duplicating changes the selection.
                foreach (var item in _selector.SelectedItems.ToList())
                {
                    _config.DuplicateItem(item);
                }

                // Numbers are rebuilt once, after all copies have been added.
                _config.RebuildNumbers(true);
            }
            catch (System.Exception e)
            {
                // Copies made before a failure stay in the configuration.
                Logger.Error(e, true);
            }
        }
    }
}
