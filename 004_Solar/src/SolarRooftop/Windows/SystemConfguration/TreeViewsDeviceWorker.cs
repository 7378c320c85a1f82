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
        public delegate void SelectedItemChanged(object p0, RoutedPropertyChangedEventArgs<object> p1);
        public event SelectedItemChanged SelectionChanged;
		public event DatabaseChanged OnDatabaseChanged;

        private static BaseConfigItem currentBaseConfigItem;

		private readonly WindowSystemConfigurations _windows;
        private readonly TreeView _treeView;
        private readonly SystemConfig _doc;
        private readonly Document _document;

        private readonly TreeViewSelectionWorker<BaseConfigItem> _selector;

		
		/// <summary>
		/// Wires the tree to key and right-click handling and to the multi-selection helper. Every
		/// argument is required, and a null one throws before any handler is attached.
		/// </summary>
		public TreeViewsDeviceWorker(WindowSystemConfigurations windows, SystemConfig doc, Document document, TreeView treeView)
		{// конструктор класса, принимает параметры окна, документа, дерева, которое будет работать
            if (windows == null)
			{
				throw new ArgumentNullException(aj.bro(-1231221701));
			}
            _windows = windows;
			if (treeView == null)
			{
				throw new ArgumentNullException(aj.bro(-1231221714));
			}
            _treeView = treeView;
			if (doc == null)
			{
				throw new ArgumentNullException(aj.bro(-1231221679));
			}
            _doc = doc;
			if (document == null)
			{
				throw new ArgumentNullException(aj.bro(-1231221692));
			}

            _document = document;
            _selector = new TreeViewSelectionWorker<BaseConfigItem>(_treeView);
            _treeView.KeyDown += treeView_KeyDown; //проверка, нажата ли клавиша на клавиатуре
            _treeView.PreviewMouseRightButtonDown += treeView_PreviewMouseRightButtonDown; 
            // Re-raises the helper's selection event as this class's own, so subscribers don't
            // need to know about the helper.
            _selector.SelectionChanged += (e, g) => { SelectionChanged?.Invoke(e, g); };
		}

		public List<BaseConfigItem> SelectedItemsInv => _selector.SelectedItems;

		public TreeViewSelectionWorker<BaseConfigItem> Selector => _selector;

		/// <summary>
		/// Deletes the selected items together with every alike copy and all their children, from
		/// both the drawing database and the configuration. Any exception is logged and not
		/// rethrown, so a failed delete leaves the panel running.
		/// </summary>
		internal void DeleteItemInv()
		{// метод на удаление ствалов, их дубликатов, строк или тд.
            try
            {
                var selectedItems = _selector.SelectedItems; //создает список выделенных объектов для удаления
                // Holds the selected items plus their alike copies. A selection of a type not
                // listed below adds nothing, and with nothing collected no database removal
                // happens.
                var details = new List<BaseConfigItem>();
                foreach (var item in selectedItems)
                {//проверяет тип объекта и достает все подобные)
                    if (item is TransformerConfigItem)
                    {
                        var transformerConfigItem = item as TransformerConfigItem;
                        details.AddRange(TransformerConfigItem.GetAlikeTransformers(transformerConfigItem, _doc));
                    }
                    else if (item is LVCabinetConfigItem)
                    {
                        var lvCabinetConfigItem = item as LVCabinetConfigItem;
                        details.AddRange(LVCabinetConfigItem.GetAlikeLvCabinets(lvCabinetConfigItem, _doc));
                    }
                    else if (item is InverterConfigItem)
                    {
                        var inverterConfigItem = item as InverterConfigItem;
                        details.AddRange(InverterConfigItem.GetAlikeInverters(inverterConfigItem, _doc));
                    }
                    else if (item is MPPTracker)
                    {
                        var configItem = item as MPPTracker;
                        details.AddRange(MPPTracker.GetAlikeMpp(configItem, _doc));
                    }
                    else if (item is MPPInput)
                    {
                        var configItem = item as MPPInput;
                        details.AddRange(MPPInput.GetAlikedInputs(configItem, _doc));
                    }
                    else if (item is YConnectorConfigItem)
                    {
                        var configItem = item as YConnectorConfigItem;
                        details.AddRange(YConnectorConfigItem.GetAlikeYConnectors(configItem, _doc));
                    }
                    else if (item is StringConfigItem)
                    {
                        var stringConfigItem = item as StringConfigItem;
                        details.AddRange(StringConfigItem.GetAlikedStrings(stringConfigItem, _doc));
                    }
                }
                var childs = new Dictionary<BaseConfigItem, List<BaseConfigItem>>();
                // Alike sets of several selected items overlap, so each item is taken once, with
                // its own subtree.
                foreach (var item in details.Distinct().ToList())
                {
                    var children = new List<BaseConfigItem> { item };
                    children.AddRange(item.GetAllChildren());

                    var containArr = children.OfType<StringConfigItem>().Any(a => a.IsPlacedToDrawing);
                    
                    childs.Add(item, children);
                    // The helper returns true when nothing in this item's subtree is drawn yet.
                    // Only drawn items trigger the prompt. Yes stops further prompting and goes on
                    // to delete; No aborts the whole delete before anything is removed.
                    if (!IsAllReadyPlacedOnDrawing(item))
                    {
                        if (MessageBox.Show(aj.bro(-1231221681)
						                    + (containArr
							                       ? Environment.NewLine
							                         + aj.bro(-1231221365)
							                       : string.Empty), aj.bro(-1231082608), MessageBoxButton.YesNo)
						    != MessageBoxResult.No)
						{
							break;
						}
						return;
                    }
                }
                // The entries together hold everything to erase, possibly with repeats.
                var allChilds = childs.Values.SelectMany(a => a).ToList();
                using (_document.LockDocument())
                {
                    // Clears the string highlighting before drawn strings are erased.
                    if (allChilds.OfType<StringConfigItem>().Any(a => a.IsPlacedToDrawing))
                    {
                        StringMappingHighlighter.Highlight(_document, false);
                    }
                    SystemConfig.RemoveFromDatabase(allChilds, _document.Database);
                    _document.Editor.UpdateScreen();
                }

                foreach (var configItem in details)
                {// убрать ствалов
                    // The owning inverter is looked up before the item is removed from the
                    // configuration, then refreshed once the item is gone.
                    var inverterConfigItem = SystemConfig.GetInverterForChild(configItem);
                    _doc.FindAndRemoveItem(configItem);
                    if (inverterConfigItem != null)
                    {
                        inverterConfigItem.UpdateDisplay();
                    }
                }

                // Numbers are rebuilt once, after all removals, and then the selection is cleared.
                _doc.RebuildNumbers(true);
                _selector.ResetSelection();
            }
            catch (Exception e)
            {
                Logger.Error(e, true);
            }
		}

        /// <summary>
        /// Returns false as soon as the item or any descendant is placed on the drawing, and true
        /// only when none of them is.
        /// </summary>
        private static bool IsAllReadyPlacedOnDrawing(BaseConfigItem item)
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
        /// Duplicates an item and adds a copy under every parent alike to the given one. The parent
        /// defaults to the item's own parent. Returns null when the item, a required parent, or a
        /// database match is missing. Y connectors, and strings not under a Y connector, throw a
        /// user-facing error.
        /// </summary>
        internal object DublicateItem(BaseConfigItem item, BaseConfigItem parent = null)
		{// метод дублирования объектов
			if (item == null)
			{
				return null;
			}

			if (parent == null)
			{
				parent = item.Parent;
			}

			object result = null;

            if (item is TransformerConfigItem)
			{
				var tr = item as TransformerConfigItem;
                tr = _doc.FindDatabaseItem(tr) as TransformerConfigItem;
                if (tr == null) return null;
                // The copy is taken from the database instance rather than the tree item. Its
                // cleared duplication id makes it a new original and not a copy of the source.
                var resultTransformer = (TransformerConfigItem)tr.Clone();
                resultTransformer.ForceShow = true;
                resultTransformer.RefreshCount();
				resultTransformer.DuplicationId = string.Empty;
				resultTransformer.UpdateIds();
				_doc.AddNewTransformer(resultTransformer, false);

                // Duplication links inside the clone are remapped by position. For example, if
                // source inverters are [A, B] and B points to A, then clone inverter 1 is pointed
                // at clone inverter 0. This relies on the clone keeping the source's order and
                // count.
                for (var j = 0; j < tr.LVCabinets.Count; j++)
				{
                    var LVcab = tr.LVCabinets[j];
                    for (var i = 0; i < LVcab.Inverters.Count; i++)
					{
                        var inv = LVcab.Inverters[i];
						if (!string.IsNullOrEmpty(LVcab.Inverters[i].DuplicationId))
						{
                            var subinv =
								LVcab.Inverters.FirstOrDefault(a => a.Id == inv.DuplicationId);
							if (subinv != null)
							{
								var index = LVcab.Inverters.IndexOf(subinv);
								if (index != -1)
								{
                                    resultTransformer.LVCabinets[j].Inverters[i].DuplicationId = resultTransformer.LVCabinets[j].Inverters[index].Id;
								}
							}
						}
                    }
                    if (!string.IsNullOrEmpty(LVcab.DuplicationId))
                    {
                        var sublv = tr.LVCabinets.FirstOrDefault(a => a.Id == LVcab.DuplicationId);
						if (sublv != null)
						{
							var index = tr.LVCabinets.IndexOf(sublv);
							if (index != -1)
							{
                                resultTransformer.LVCabinets[j].DuplicationId = resultTransformer.LVCabinets[index].Id;
							}
						}
					}
				}
                result = resultTransformer;
			}
			else if (item is LVCabinetConfigItem)
			{// LV cabinet copy
				var parentTransformer = parent as TransformerConfigItem;
				if (parentTransformer == null)
				{
					return null;
				}

                parentTransformer = _doc.FindDatabaseItem(parentTransformer) as TransformerConfigItem;
                var lv = item as LVCabinetConfigItem;
				lv = _doc.FindDatabaseItem(lv) as LVCabinetConfigItem;
				if (lv == null)
				{
					return null;
				}

				var resultLvCabinet = (LVCabinetConfigItem)lv.Clone();
				resultLvCabinet.ForceShow = true;
				resultLvCabinet.RefreshCount();
				// The new cabinet is recorded as a copy of the source cabinet.
				resultLvCabinet.DuplicationId = lv.Id;
                // Remaps inverter links inside a copy by index, once the copy has its own ids and
                // before it is added, in the same way as for transformers.
                void RemapInverters(LVCabinetConfigItem copy)
                {
                    for (var i = 0; i < lv.Inverters.Count; i++)
					{
                        var inv = lv.Inverters[i];
						if (!string.IsNullOrEmpty(inv.DuplicationId))
						{
                            var subinv = lv.Inverters.FirstOrDefault(a => a.Id == inv.DuplicationId);
						    if (subinv != null)
						    {
							    var index = lv.Inverters.IndexOf(subinv);
							    if (index != -1)
							    {
								    copy.Inverters[i].DuplicationId = copy.Inverters[index].Id;
							    }
						    }
					    }
                    }
                }
				foreach (var alikeTransformer in TransformerConfigItem.GetAlikeTransformers(parentTransformer, _doc))
				{
					// An alike transformer that holds the source cabinet gets a copy linked to it.
					// Otherwise the copy links to that transformer's cabinet with the same Number,
					// and if no cabinet has that Number, nothing is added there.
					if (alikeTransformer.LVCabinets.Any(a => a.Id == resultLvCabinet.DuplicationId))
					{
						var newResultLvCabinet = (LVCabinetConfigItem)resultLvCabinet.Clone();
						newResultLvCabinet.UpdateIds();
                        RemapInverters(newResultLvCabinet);
                        alikeTransformer.AddNewLVCabinet(newResultLvCabinet, false);
					}
					else
					{
						var subLv = alikeTransformer.LVCabinets.ToList()
							.Find(a => a.Number == lv.Number);
						if (subLv != null)
						{
							var newResultLvCabinet = (LVCabinetConfigItem)resultLvCabinet.Clone();
							newResultLvCabinet.UpdateIds();
                            RemapInverters(newResultLvCabinet);
							newResultLvCabinet.DuplicationId = subLv.Id;
							alikeTransformer.AddNewLVCabinet(newResultLvCabinet, false);
						}
					}
				}

				result = resultLvCabinet;
			}
			else if (item is InverterConfigItem)
			{
				var parentLVCab = parent as LVCabinetConfigItem;
				if (parentLVCab == null)
				{
					return null;
				}

				parentLVCab = _doc.FindDatabaseItem(parentLVCab) as LVCabinetConfigItem;
				var inv = item as InverterConfigItem;
                if (inv == null)
                {
                    return null;
                }
                // If the inverter isn't found in the database, the tree item itself becomes the
                // link target.
                var inverter = _doc.FindDatabaseItem(inv) as InverterConfigItem;
                if (inverter == null)
                {
                    inverter = inv;
                }

				var resultInverter = (InverterConfigItem)inv.Clone();
				resultInverter.ForceShow = true;
				resultInverter.RefreshCount();
				resultInverter.DuplicationId = inverter.Id;
				if ((item as InverterConfigItem).GroupName == aj.bro(-1231078032))
				{
					resultInverter.SetGroupName(string.Empty, _doc);
				}

                // This position is the fallback match. If an alike cabinet lacks the source
                // inverter, its inverter at the same index is used. For example, marker 2 needs at
                // least 3 inverters, otherwise that cabinet is skipped.
                var marker = parentLVCab.Inverters.IndexOf(inverter);
				foreach (var alikeLv in LVCabinetConfigItem.GetAlikeLvCabinets(parentLVCab, _doc))
				{
                    // A copy is added to every alike cabinet. The copy is linked to the source
                    // inverter when that cabinet contains it, otherwise to the positional match.
                    if (alikeLv.Inverters.Any(a => a.Id == resultInverter.DuplicationId))
                    {
                        var newResultInverter = (InverterConfigItem)resultInverter.Clone();
                        newResultInverter.UpdateIds();
                        alikeLv.AddNewInverter(newResultInverter, false);
                    }
                    else if (marker != -1 && alikeLv.Inverters.Count > marker)
                    {
                        var subinv = alikeLv.Inverters[marker];
                        var newResultInverter = (InverterConfigItem)resultInverter.Clone();
                        newResultInverter.UpdateIds();
                        newResultInverter.DuplicationId = subinv.Id;
                        alikeLv.AddNewInverter(newResultInverter, false);
                    }
				}

				result = resultInverter;
			}
			else if (item is MPPTracker)
			{
				var parentInv = parent as InverterConfigItem;
				if (parentInv == null)
				{
					return null;
				}

				parentInv = _doc.FindDatabaseItem(parentInv) as InverterConfigItem;
				var mPPTracker = item as MPPTracker;
				mPPTracker = _doc.FindDatabaseItem(mPPTracker) as MPPTracker;
				if (mPPTracker == null)
				{
					return null;
				}

				var resultTracker = (MPPTracker)mPPTracker.Clone();
				if ((item as MPPTracker).GroupName == aj.bro(-1231078032))
				{
					resultTracker.SetGroupName(string.Empty, _doc);
				}

				// Trackers are added to every alike inverter without any id or position matching.
				// Each gets its own ids through UpdateId.
				foreach (var alikeInv in InverterConfigItem.GetAlikeInverters(parentInv, _doc))
				{
					// A fresh clone per parent, so no two parents share one instance.
					var newResultTracker = (MPPTracker)resultTracker.Clone();
					newResultTracker.UpdateId();
					alikeInv.AddNewTracker(newResultTracker);
				}

				result = resultTracker;
			}
			else if (item is MPPInput)
			{
				var parentMPPTracker = parent as MPPTracker;
				if (parentMPPTracker == null)
				{
					return null;
				}

				var prnt = _doc.FindDatabaseItem(parentMPPTracker) as MPPTracker;
				if (prnt != null)
				{
					parentMPPTracker = (MPPTracker)prnt.Clone();
				}

				var mPPInput = item as MPPInput;
				mPPInput = _doc.FindDatabaseItem(mPPInput) as MPPInput;
				if (mPPInput == null)
				{
					return null;
				}

				var resultInput = (MPPInput)mPPInput.Clone();
				if ((item as MPPInput).GroupName == aj.bro(-1231078032))
				{
					resultInput.SetGroupName(string.Empty, _doc);
				}

				// Alike trackers are looked up from the database tracker, not from the tree item.
				foreach (var alikeMpp in MPPTracker.GetAlikeMpp(prnt, _doc))
				{
					var newResultInput = (MPPInput)resultInput.Clone();
					newResultInput.UpdateIds();
					alikeMpp.AddNewInput(newResultInput);
				}

				result = resultInput;
			}
			else if (item is YConnectorConfigItem)
			{
				throw new UserException(ErrorMessages.NoMultiYConnectorsAdd);
			}
			else if (item is StringConfigItem)
			{
				if (parent is YConnectorConfigItem)
				{
					var parentYConnector = parent as YConnectorConfigItem;
					if (parentYConnector == null)
					{
						return null;
					}

					// Alike Y connectors are found from the database instance of the parent.
					var yConnector = _doc.FindDatabaseItem(parentYConnector) as YConnectorConfigItem;
					if (yConnector != null)
					{
						parentYConnector = (YConnectorConfigItem)yConnector.Clone();
					}

					var str = item as StringConfigItem;
					// Prefers the database copy of the string as the clone source and as the
					// returned value.
					var conf = _doc.FindDatabaseItem(str) as StringConfigItem;
					if (conf != null)
					{
						str = conf;
					}

					foreach (var alikeYConnector in
						YConnectorConfigItem.GetAlikeYConnectors(yConnector, _doc))
					{
						var newStringCopy = (StringConfigItem)str.Clone();
						newStringCopy.UpdateIds();
						alikeYConnector.AddNewString(newStringCopy);
					}

					result = str;
				}
				else
				{
					throw new UserException(ErrorMessages.NoMultiStringAdd);
				}
			}

			return result;
		}

		/// <summary>
		/// Walks up the visual tree from the given element, itself included. Returns the first
		/// element of the requested type, or null once the root is passed.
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
