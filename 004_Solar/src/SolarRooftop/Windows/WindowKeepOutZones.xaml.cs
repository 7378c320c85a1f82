using System.Windows;
using Solar.Core.Changes;

namespace SolarRooftop.Windows
{
    /// <summary>
    /// Edits the drawing's keep-out distances; OK confirms that the zones are to be made.
    /// </summary>
    public partial class WindowKeepOutZones : Window
    {
        private readonly KeepOutZonesViewModel _viewModel;

        public WindowKeepOutZones(KeepOutZonesViewModel viewModel)
        {
            InitializeComponent();
            _viewModel = viewModel;
            DataContext = viewModel;
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.ShouldRun = true;
            DialogResult = true;
        }
    }
}
