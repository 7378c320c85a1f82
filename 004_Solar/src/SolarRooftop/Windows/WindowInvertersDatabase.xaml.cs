using System.Windows;
using System.Windows.Controls;
using Solar.Core;

namespace SolarRooftop.Windows
{
    /// <summary>
    /// Lists the catalogue's inverters and lets the user add, edit and delete them; Save keeps them
    /// in the catalogue, Close leaves it as it was.
    /// </summary>
    public partial class WindowInvertersDatabase : Window
    {
        private readonly DatabaseEditor<Inverter> _editor;

        public WindowInvertersDatabase(StorageContainer storage)
        {
            InitializeComponent();
            _editor = new DatabaseEditor<Inverter>(storage, storage.Inverters);
            dataGrid.ItemsSource = _editor.Items;
        }

        private void ButtonAdd_Click(object sender, RoutedEventArgs e)
        {
            dataGrid.SelectedItem = _editor.Add(new Inverter());
        }

        private void ButtonDelete_Click(object sender, RoutedEventArgs e)
        {
            if (dataGrid.SelectedItem is Inverter entry)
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
