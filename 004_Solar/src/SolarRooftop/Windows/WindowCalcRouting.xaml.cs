using System.Windows;
using Autodesk.AutoCAD.ApplicationServices;
using Solar.Core;
using SolarRooftop.Routing;

namespace SolarRooftop.Windows
{
    /// <summary>
    /// Edits the drawing's DC calculation settings, in drawing units, and routes the drawing's
    /// cables with them.
    /// </summary>
    public partial class WindowCalcRouting : Window
    {
        private readonly Document _doc;
        private readonly DCCalcSettings _settings;

        public WindowCalcRouting(Document doc)
        {
            InitializeComponent();
            _doc = doc;
            _settings = DrawingSettingsManager.CurrentDrawingSettings.DCCalcSettings;
            _settings.UnitsSettings.UseMM = false;
            DataContext = _settings;
        }

        private void ButtonRoute_Click(object sender, RoutedEventArgs e)
        {
            new CableRouter(_doc, _settings).Route(out _);
        }
    }
}
