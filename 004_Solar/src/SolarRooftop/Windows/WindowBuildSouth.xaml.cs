using System.Globalization;
using System.Windows;
using Solar.Core;
using SolarRooftop.Builders;

namespace SolarRooftop.Windows
{
    /// <summary>
    /// Asks for the catalogue module, its tilt and the gaps, in drawing units; Build then asks in
    /// the drawing for the boundaries to fill and fills them with modules facing south, or in
    /// east-west pairs. In rebuild mode the boundaries that hold modules are filled anew instead.
    /// </summary>
    public partial class WindowBuildSouth : Window
    {
        private readonly bool _rebuild;
        private readonly bool _eastWest;

        public WindowBuildSouth(bool rebuild)
            : this(rebuild, false)
        {
        }

        protected WindowBuildSouth(bool rebuild, bool eastWest)
        {
            InitializeComponent();
            _rebuild = rebuild;
            _eastWest = eastWest;
            var storage = StorageContainer.Load();
            storage.UnitsSettings.UseMM = false;
            comboBoxModules.ItemsSource = storage.Modules;
            comboBoxModules.SelectedIndex = storage.Modules.Count > 0 ? 0 : -1;
        }

        private void ButtonBuild_Click(object sender, RoutedEventArgs e)
        {
            if (!(comboBoxModules.SelectedItem is Module module)
                || !double.TryParse(textBoxTilt.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out var tilt)
                || !double.TryParse(textBoxRowGap.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out var rowGap)
                || !double.TryParse(textBoxModuleGap.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out var moduleGap))
            {
                return;
            }

            var doc = AcadUtility.ActiveDocument;
            var builder = new RooftopBuilder(doc);
            // The boundaries are picked in the drawing, so the window gives way until then.
            Hide();
            builder.Build(module, tilt, rowGap, moduleGap, _rebuild ? builder.GetBuiltBoundaries() : LayoutBoundary.SelectToFill(doc), _eastWest);
            Close();
        }
    }
}
