using System.Globalization;
using System.Windows;
using Solar.Core;
using SolarLayout.Numbering.Workers;

namespace SolarLayout.Numbering
{
    /// <summary>
    /// Asks for the start number; Number then asks in the drawing for the layout boundaries whose
    /// racks are numbered, and numbers them.
    /// </summary>
    public partial class WindowNumbering : Window
    {
        public WindowNumbering()
        {
            InitializeComponent();
        }

        private void ButtonNumber_Click(object sender, RoutedEventArgs e)
        {
            if (!int.TryParse(textBoxStart.Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out var start))
            {
                return;
            }

            var worker = new NumberingWorker(AcadUtility.ActiveDocument);
            // The boundaries are picked in the drawing, so the window gives way until then.
            Hide();
            worker.Number(worker.SelectBoundaries(), start);
            Close();
        }
    }
}
