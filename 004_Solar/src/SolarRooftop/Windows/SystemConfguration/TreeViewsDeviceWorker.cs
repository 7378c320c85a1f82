/*
 * Wraps a WPF TreeView of system configuration items and deletes the selected items from both the
 * AutoCAD drawing and the SystemConfig. The constructor links the tree, a TreeViewSelectionWorker
 * and key and right-click handlers, and re-raises the selector's selection events. DeleteItemInv
 * widens each selected item to its alike set and gathers each one's subtree. If anything is drawn,
 * it asks for confirmation once. With the document locked it clears string highlighting and erases
 * the entities, then removes the items from the config and renumbers. Any exception during
 * deletion is passed to Logger.Error.
 */
using Autodesk.AutoCAD.ApplicationServices;
using SolarRooftop.StringMapping;
using Solar.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Solar.Standalone.Exceptions;

using aj = SolarRooftop.String.StringManager;


namespace SolarRooftop.Windows.SystemConfguration
{
	internal partial class TreeViewsDeviceWorker
	{
		public delegate void DatabaseChanged();
        public delegate void SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e);
        public event SelectedItemChanged SelectionChanged;
		public event DatabaseChanged OnDatabaseChanged;

        private static BaseConfigItem currentBaseConfigItem;

		private readonly WindowSystemConfigurations _window;
        private readonly TreeView _treeView;
        private readonly SystemConfig _config;
        private readonly Document _document;

        private readonly TreeViewSelectionWorker<BaseConfigItem> _selector;

		
		/// <summary>
		/// Arguments are checked in the order window, tree, config, document, so the first null one
		/// throws before any later field is assigned or any handler is attached.
		/// </summary>
		public TreeViewsDeviceWorker(WindowSystemConfigurations windows, SystemConfig doc, Document document, TreeView treeView)
		{// конструктор класса, принимает параметры окна, документа, дерева, которое будет работать
            if (windows == null)
			{
				throw new ArgumentNullException(aj.bro(-1231221701));
			}
            _window = windows;
			if (treeView == null)
			{
				throw new ArgumentNullException(aj.bro(-1231221714));
			}
            _treeView = treeView;
			if (doc == null)
			{
				throw new ArgumentNullException(aj.bro(-1231221679));
			}
            _config = doc;
			if (document == null)
			{
				throw new ArgumentNullException(aj.bro(-1231221692));
			}

            _document = document;
            // The selector must be built after _treeView is assigned, because it works on that
            // same tree.
            _selector = new TreeViewSelectionWorker<BaseConfigItem>(_treeView);
            _treeView.KeyDown += treeView_KeyDown; //проверка, нажата ли клавиша на клавиатуре
            _treeView.PreviewMouseRightButtonDown += treeView_PreviewMouseRightButtonDown; 
            // The lambda reads SelectionChanged each time it fires, so subscribers added after
            // construction still get the selector's sender and args unchanged.
            _selector.SelectionChanged += (sender, args) => { SelectionChanged?.Invoke(sender, args); };
		}

		/// <summary>
		/// Returns the selector's own list, so callers see the current selection and not a
		/// snapshot.
		/// </summary>
		public List<BaseConfigItem> SelectedItemsInv => _selector.SelectedItems;

		public TreeViewSelectionWorker<BaseConfigItem> Selector => _selector;

		internal void DeleteItemInv()
		{// метод на удаление ствалов, их дубликатов, строк или тд.
            try
            {
                var selectedItems = _selector.SelectedItems; //создает список выделенных объектов для удаления
                var details = new List<BaseConfigItem>();
                foreach (var item in selectedItems)
                {//проверяет тип объекта и достает все подобные)
                    // A selected item of any type outside this chain adds nothing to details, so
                    // it is not deleted.
                    if (item is TransformerConfigItem)
                    {
                        var transformerConfigItem = item as TransformerConfigItem;
                        details.AddRange(TransformerConfigItem.GetAlikeTransformers(transformerConfigItem, _config));
                    }
                    else if (item is LVCabinetConfigItem)
                    {
                        var lvCabinetConfigItem = item as LVCabinetConfigItem;
                        details.AddRange(LVCabinetConfigItem.GetAlikeLvCabinets(lvCabinetConfigItem, _config));
                    }
                    else if (item is InverterConfigItem)
                    {
                        var inverterConfigItem = item as InverterConfigItem;
                        details.AddRange(InverterConfigItem.GetAlikeInverters(inverterConfigItem, _config));
                    }
                    else if (item is MPPTracker)
                    {
                        var configItem = item as MPPTracker;
                        details.AddRange(MPPTracker.GetAlikeMpp(configItem, _config));
                    }
                    else if (item is MPPInput)
                    {
                        var configItem = item as MPPInput;
                        details.AddRange(MPPInput.GetAlikedInputs(configItem, _config));
                    }
                    else if (item is YConnectorConfigItem)
                    {
                        var configItem = item as YConnectorConfigItem;
                        details.AddRange(YConnectorConfigItem.GetAlikeYConnectors(configItem, _config));
                    }
                    else if (item is StringConfigItem)
                    {
                        var stringConfigItem = item as StringConfigItem;
                        details.AddRange(StringConfigItem.GetAlikedStrings(stringConfigItem, _config));
                    }
                }
                // Each key maps to a list holding the item itself followed by all of its
                // descendants.
                var childs = new Dictionary<BaseConfigItem, List<BaseConfigItem>>();
                var asked = false;
                // Alike sets of several selected items overlap, so each item is taken once, with
                // its own subtree.
                foreach (var item in details.Distinct().ToList())
                {
                    // For example, if two selected inverters A and B each have the alike set {A,
                    // B}, details is [A, B, A, B]. Distinct yields [A, B], so Add never sees a
                    // duplicate key.
                    var children = new List<BaseConfigItem> { item };
                    children.AddRange(item.GetAllChildren());

                    var hasPlacedStrings = children.OfType<StringConfigItem>().Any(a => a.IsPlacedToDrawing);
                    
                    childs.Add(item, children);
                    // The helper returns true when nothing in this item's subtree is drawn yet.
                    // Only drawn items trigger the prompt. Yes stops further prompting, and the
                    // rest is still collected; No aborts the whole delete before anything is removed.
                    if (!asked && !IsNothingPlacedOnDrawing(item))
                    {
                        // The extra line is added to the message only when this item's subtree
                        // holds a string that is already placed on the drawing.
                        if (MessageBox.Show(aj.bro(-1231221681)
						                    + (hasPlacedStrings
							                       ? Environment.NewLine
							                         + aj.bro(-1231221365)
							                       : string.Empty), aj.bro(-1231082608), MessageBoxButton.YesNo)
						    != MessageBoxResult.No)
						{
							asked = true;
							continue;
						}
						return;
                    }
                }
                // The entries together hold everything to erase, possibly with repeats.
                var allChilds = childs.Values.SelectMany(a => a).ToList();
                // The lock covers clearing the highlight and erasing from the drawing database,
                // and the using block releases it even when one of these throws.
                using (_document.LockDocument())
                {
                    if (allChilds.OfType<StringConfigItem>().Any(a => a.IsPlacedToDrawing))
                    {
                        // Highlighting is switched off only when placed strings are among the
                        // items being erased.
                        StringMappingHighlighter.Highlight(_document, false);
                    }
                    SystemConfig.RemoveFromDatabase(allChilds, _document.Database);
                    // Redraws the editor so the erased entities disappear at once.
                    _document.Editor.UpdateScreen();
                }

                foreach (var configItem in details)
                {// убрать ствалов
                    // The owning inverter is fetched before FindAndRemoveItem runs and refreshed
                    // after it, so its display reflects the removed child.
                    var inverterConfigItem = SystemConfig.GetInverterForChild(configItem);
                    _config.FindAndRemoveItem(configItem);
                    if (inverterConfigItem != null)
                    {
                        inverterConfigItem.UpdateDisplay();
                    }
                }

                // Renumbering runs once after all removals. Resetting the selection drops
                // references to items that no longer exist.
                _config.RebuildNumbers(true);
                _selector.ResetSelection();
            }
            catch (Exception e)
            {
                Logger.Error(e, true);
            }
		}

        /// <summary>
        /// Returns false at the first drawn item it finds, checking the item itself before its
        /// descendants. An undrawn item with no children returns true.
        /// </summary>
        private static bool IsNothingPlacedOnDrawing(BaseConfigItem item)
        {
            if (item.IsPlacedToDrawing)
            {
                return false;
            }

            foreach (var baseConfigItem in item.GetAllChildren())
            {
                if (baseConfigItem.IsPlacedToDrawing)
                {
                    return false;
                }
            }
            return true;
        }

		/// <summary>
		/// Starts from current itself, so a control that already is a VT is returned as is. It
		/// returns null when current is null or when the walk reaches the root without a match. For
		/// example, a TextBlock inside a TreeViewItem yields that TreeViewItem.
		/// </summary>
		private static VT _FindAncestor<VT>(DependencyObject current) where VT : DependencyObject
		{
			while (current != null)
			{
				if (current is VT)
				{
					break;
				}
				current = VisualTreeHelper.GetParent(current);
			}

			return current as VT;
		}
	}
}
