/*
 * Shows the current drawing's string mapping settings for wiring type, connection and direction,
 * and on OK writes the three choices back into the same settings object. Closing any other way
 * writes nothing, so the settings stay as they were. Only three wiring modes are offered, while
 * connection and direction list every value of their enums.
 */
using System;
using System.Windows;
using Solar.Core;

namespace SolarRooftop.Windows.StringParams
{
    /// <summary>
    /// Asks how the strings of the drawing are wired onto the modules; OK keeps it in the
    /// drawing's string mapping settings.
    /// </summary>
    public partial class WindowWiringType : Window
    {
        /// <summary>
        /// Taken once when the window is built, so OK writes to the drawing that was current when
        /// it opened.
        /// </summary>
        private readonly StringMappingSettings _settings = DrawingSettingsManager.CurrentDrawingSettings.StringMappingSettings;

        public WindowWiringType()
        {
            InitializeComponent();
            comboBoxWiring.ItemsSource = new[] { StringMappingMode.Standard, StringMappingMode.CrossCabling, StringMappingMode.Snake };
            comboBoxWiring.SelectedItem = _settings.WiringType;
            comboBoxConnection.ItemsSource = Enum.GetValues(typeof(StringMappingConnection));
            comboBoxConnection.SelectedItem = _settings.Connection;
            comboBoxDirection.ItemsSource = Enum.GetValues(typeof(DirectionStringMapping));
            comboBoxDirection.SelectedItem = _settings.Direction;
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            _settings.WiringType = (StringMappingMode)comboBoxWiring.SelectedItem;
            _settings.Connection = (StringMappingConnection)comboBoxConnection.SelectedItem;
            _settings.Direction = (DirectionStringMapping)comboBoxDirection.SelectedItem;
            DialogResult = true;
        }
    }
}
