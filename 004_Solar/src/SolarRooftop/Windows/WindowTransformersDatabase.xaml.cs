using System.Windows;
using System.Windows.Controls;
using Solar.Core;

namespace SolarRooftop.Windows
{
    /// <summary>
    /// Lists the catalogue's transformers and lets the user add, edit and delete them; Save keeps them
    /// in the catalogue, Close leaves it as it was.
    /// </summary>
    public partial class WindowTransformersDatabase : Window
    {
        private readonly DatabaseEditor<Transformer> _editor;

        public WindowTransformersDatabase(StorageContainer storage)
        {
            InitializeComponent();
            _editor = new DatabaseEditor<Transformer>(storage, storage.Transformers);
            dataGrid.ItemsSource = _editor.Items;
        }

        private void ButtonAdd_Click(object sender, RoutedEventArgs e)
        {
            dataGrid.SelectedItem = _editor.Add(new Transformer());
        }

        private void ButtonDelete_Click(object sender, RoutedEventArgs e)
        {
            if (dataGrid.SelectedItem is Transformer entry)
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
