using System.Windows;
using System.Windows.Controls;
using Solar.Core;

namespace SolarRooftop.Windows
{
    /// <summary>
    /// Lists the catalogue's modules, in the units of the catalogue's settings, and lets the user
    /// add, edit and delete them; Save keeps them in the catalogue, Close leaves it as it was.
    /// </summary>
    public partial class WindowModuleSettings : Window
    {
        private readonly StorageContainer _storage;
        private readonly DatabaseEditor<Module> _editor;

        public WindowModuleSettings(StorageContainer storage)
        {
            InitializeComponent();
            _storage = storage;
            _editor = new DatabaseEditor<Module>(storage, storage.Modules);
            dataGrid.ItemsSource = _editor.Items;
        }

        /// <summary>
        /// The units are the catalogue's, not a module's own.
        /// </summary>
        private void DataGrid_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            e.Cancel = e.PropertyName == nameof(Module.UnitsSettings);
        }

        private void ButtonAdd_Click(object sender, RoutedEventArgs e)
        {
            dataGrid.SelectedItem = _editor.Add(new Module { UnitsSettings = _storage.UnitsSettings });
        }

        private void ButtonDelete_Click(object sender, RoutedEventArgs e)
        {
            if (dataGrid.SelectedItem is Module entry)
            {
                _editor.Delete(entry);
            }
        }

        private void ButtonSave_Click(object sender, RoutedEventArgs e)
        {
            dataGrid.CommitEdit(DataGridEditingUnit.Row, true);
            _editor.Save();
        }
    }
}
