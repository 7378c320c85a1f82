using System.Windows;
using SolarRooftop.MVVM.ViewModels;

namespace SolarRooftop.Windows
{
    /// <summary>
    /// Asks the road width, road type and keep-out zone; the values come and go in drawing units
    /// through the RoadViewModel that is the data context. Cancel is the IsCancel button, which
    /// closes the dialog with DialogResult false.
    /// </summary>
    public partial class WindowRoad : Window
    {
        public WindowRoad(double width, string hatchType, double keepout)
        {
            InitializeComponent();
            DataContext = new RoadViewModel
            {
                RoadWidth = width,
                RoadHatchType = hatchType,
                KeepoutZone = keepout
            };
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
