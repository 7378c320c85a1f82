using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Solar.Core;

namespace SolarLayout.Windows
{
    /// <summary>
    /// Edits the list of racks, each with the module it carries, in millimetres. It keeps
    /// nothing itself: the caller takes Racks when the dialog ends with OK.
    /// </summary>
    public partial class WindowRackSettings : Window
    {
        private ObservableCollection<Rack> _racks = new ObservableCollection<Rack>();

        public WindowRackSettings()
        {
            InitializeComponent();
        }

        public List<Rack> Racks => _racks.ToList();

        public void Init(List<Rack> racks, List<Module> modules)
        {
            _racks = new ObservableCollection<Rack>(racks);
            dataGridRacks.ItemsSource = _racks;
            columnModule.ItemsSource = modules;
        }

        /// <summary>
        /// The module has a column of its own; its units are the rack's.
        /// </summary>
        private void DataGridRacks_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            e.Cancel = e.PropertyName == nameof(Rack.Module) || e.PropertyName == nameof(Rack.UnitsSettings);
        }

        private void ButtonAdd_Click(object sender, RoutedEventArgs e)
        {
            var rack = new Rack { IsUserCreated = true };
            _racks.Add(rack);
            dataGridRacks.SelectedItem = rack;
        }

        private void ButtonDelete_Click(object sender, RoutedEventArgs e)
        {
            if (dataGridRacks.SelectedItem is Rack rack)
            {
                _racks.Remove(rack);
            }
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            dataGridRacks.CommitEdit(DataGridEditingUnit.Row, true);
            DialogResult = true;
        }
    }
}
