using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Autodesk.AutoCAD.ApplicationServices;

namespace SolarRooftop.Windows
{
    /// <summary>
    /// The fields a rack label can show; the selected ones make the label, in the list's order,
    /// which Up and Down change. OK writes the labels onto the drawing's racks.
    /// </summary>
    public partial class WindowLabelTagComposer : Window
    {
        private readonly ObservableCollection<string> _fields = new ObservableCollection<string>(LabelTagWorker.Fields.Keys);
        private readonly Document _doc;

        public WindowLabelTagComposer(Document doc)
        {
            InitializeComponent();
            _doc = doc;
            listBoxFields.ItemsSource = _fields;
        }

        private void ButtonUp_Click(object sender, RoutedEventArgs e)
        {
            Move(-1);
        }

        private void ButtonDown_Click(object sender, RoutedEventArgs e)
        {
            Move(1);
        }

        private void Move(int step)
        {
            if (!(listBoxFields.SelectedItem is string field))
            {
                return;
            }

            var index = _fields.IndexOf(field);
            if (index + step >= 0 && index + step < _fields.Count)
            {
                _fields.Move(index, index + step);
            }
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            var chosen = _fields.Where(f => listBoxFields.SelectedItems.Contains(f));
            new LabelTagWorker(_doc).Write(chosen, textBoxSeparator.Text);
            DialogResult = true;
        }
    }
}
