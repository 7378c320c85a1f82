using System.Windows;
using System.Windows.Controls;
using Solar.Core;

namespace SolarRooftop.Windows
{
    /// <summary>
    /// Lists the catalogue's string combiner boxes and lets the user add, edit and delete them; Save keeps them
    /// in the catalogue, Close leaves it as it was.
    /// </summary>
    public partial class WindowStringCombinerBoxesDatabase : Window
    {
        private readonly DatabaseEditor<StringCombinerBox> _editor;

        public WindowStringCombinerBoxesDatabase(StorageContainer storage)
        {
            InitializeComponent();
            _editor = new DatabaseEditor<StringCombinerBox>(storage, storage.StringCombinerBoxes);
            dataGrid.ItemsSource = _editor.Items;
        }

        private void ButtonAdd_Click(object sender, RoutedEventArgs e)
        {
            dataGrid.SelectedItem = _editor.Add(new StringCombinerBox());
        }

        private void ButtonDelete_Click(object sender, RoutedEventArgs e)
        {
            if (dataGrid.SelectedItem is StringCombinerBox entry)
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
