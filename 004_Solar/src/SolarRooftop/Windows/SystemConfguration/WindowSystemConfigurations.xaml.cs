/*
 * Edits the active drawing's system configuration as a tree whose roots are its transformers. Add,
 * duplicate and delete change the in-memory configuration, and Keep then saves it to the drawing
 * under a document lock and rebinds the tree. Key and menu changes from the tree worker reach Keep
 * through its OnDatabaseChanged event. IsClosed lets callers tell whether the window has closed.
 */
using System;
using System.Linq;
using System.Windows;
using Autodesk.AutoCAD.ApplicationServices;
using Solar.Core;

namespace SolarRooftop.Windows.SystemConfguration
{
    /// <summary>
    /// Shows the current drawing's system configuration as a tree, where items are added,
    /// duplicated to their alike parents and deleted with their children; each change is kept
    /// with the drawing at once. A new item takes the catalogue's first device of its kind.
    /// </summary>
    public partial class WindowSystemConfigurations : Window
    {
        private readonly Document _document;
        private readonly SystemConfig _config;
        private readonly TreeViewsDeviceWorker _worker;

        public WindowSystemConfigurations()
        {
            InitializeComponent();
            _document = AcadUtility.ActiveDocument;
            // Loaded once; every edit works on this object, and each Keep saves it whole.
            _config = SystemConfig.Load(_document.Database);
            _worker = new TreeViewsDeviceWorker(this, _config, _document, treeView);
            // Saves after key and menu edits made in the tree itself.
            _worker.OnDatabaseChanged += Keep;
            treeView.ItemsSource = _config.Transformers;
        }

        /// <summary>
        /// Set once the window has closed, so it reads true only for a window that can no longer be
        /// shown.
        /// </summary>
        public bool IsClosed { get; private set; }

        protected override void OnClosed(EventArgs e)
        {
            IsClosed = true;
            base.OnClosed(e);
        }

        private void ButtonAdd_Click(object sender, RoutedEventArgs e)
        {
            var catalogue = StorageContainer.Load();
            // The last selected item decides the level of the new child; with nothing selected a
            // new transformer is added at the root.
            switch (_worker.SelectedItemsInv.LastOrDefault())
            {
                case null:
                    // An empty catalogue gives a null device, since FirstOrDefault returns null.
                    _config.AddNewTransformer(new TransformerConfigItem { Device = catalogue.Transformers.FirstOrDefault() }, true);
                    break;
                case TransformerConfigItem transformer:
                    transformer.AddNewLVCabinet(new LVCabinetConfigItem { Device = catalogue.LVCabinets.FirstOrDefault() }, true);
                    break;
                case LVCabinetConfigItem cabinet:
                    cabinet.AddNewInverter(new InverterConfigItem { Device = catalogue.Inverters.FirstOrDefault() }, true);
                    break;
                case InverterConfigItem inverter:
                    inverter.AddNewTracker(new MPPTracker());
                    break;
                case MPPTracker tracker:
                    tracker.AddNewInput(new MPPInput());
                    break;
                case MPPInput input:
                    input.AddNewString(new StringConfigItem());
                    break;
                case YConnectorConfigItem yConnector:
                    yConnector.AddNewString(new StringConfigItem());
                    break;
                // Items with no child level, such as strings, add nothing and return before
                // saving.
                default:
                    return;
            }

            Keep();
        }

        private void ButtonDuplicate_Click(object sender, RoutedEventArgs e)
        {
            // Called directly rather than through OnDatabaseChanged, so Keep is called here
            // instead.
            _worker.DuplicateSelected();
            Keep();
        }

        private void ButtonDelete_Click(object sender, RoutedEventArgs e)
        {
            _worker.DeleteItemInv();
            Keep();
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Keeps the configuration with the drawing and shows it anew.
        /// </summary>
        private void Keep()
        {
            using (_document.LockDocument())
            {
                // The lock is needed to write the configuration into the database from this
                // window.
                _config.Save(_document.Database);
            }

            // Clearing the source first makes the tree rebuild from the same collection, so its
            // changed contents show.
            treeView.ItemsSource = null;
            treeView.ItemsSource = _config.Transformers;
        }
    }
}
