using System.Collections;
using System.Windows.Controls;

namespace SolarRooftop.Palettes
{
    /// <summary>
    /// A summary table: its rows, and whether it is drawn vertically and coloured.
    /// </summary>
    public partial class ControlSummaryTable : UserControl
    {
        public ControlSummaryTable()
        {
            InitializeComponent();
        }

        public bool IsVerticalTableDirection => checkBoxVertical.IsChecked == true;

        public bool Colorize => checkBoxColorize.IsChecked == true;

        public IEnumerable Rows
        {
            set => dataGrid.ItemsSource = value;
        }
    }
}
