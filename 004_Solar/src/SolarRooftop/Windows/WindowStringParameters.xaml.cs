using System.Globalization;
using System.Windows;
using Autodesk.AutoCAD.ApplicationServices;
using Solar.Core;
using SolarRooftop.StringMapping;

namespace SolarRooftop.Windows
{
    /// <summary>
    /// Asks how wired strings are shown: the width, in drawing units, they are drawn with while
    /// highlighted, and whether they are highlighted as they are wired.
    /// </summary>
    public partial class WindowStringParameters : Window
    {
        private readonly StringMappingSettings _settings;

        public WindowStringParameters(Document doc)
        {
            InitializeComponent();
            _settings = DrawingSettingsManager.CurrentDrawingSettings.StringMappingSettings;
            textBoxWidth.Text = _settings.HighlightWidth.ToString(CultureInfo.CurrentCulture);
            checkBoxHighlight.IsChecked = StringPlacementSettings.HighlightMapping;
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            if (!double.TryParse(textBoxWidth.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out var width))
            {
                return;
            }

            _settings.HighlightWidth = width;
            StringPlacementSettings.SetHighlightMapping(checkBoxHighlight.IsChecked == true);
            DialogResult = true;
        }
    }
}
