using System;
using System.Windows;
using System.Windows.Controls;
using Autodesk.AutoCAD.ApplicationServices;
using Solar.Core;
using Solar.Standalone.Classes;
using SolarRooftop.Routing;

namespace SolarRooftop.Windows
{
    /// <summary>
    /// Edits the drawing's DC calculation settings, in drawing units, with the cables the routing
    /// chooses from, and routes the drawing's cables with them.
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
            columnMaterial.ItemsSource = Enum.GetValues(typeof(CableMaterial));
        }

        private void ButtonRoute_Click(object sender, RoutedEventArgs e)
        {
            dataGridCables.CommitEdit(DataGridEditingUnit.Row, true);
            new CableRouter(_doc, _settings).Route(out _);
        }
    }
}
