/*
 * A dialog offers every ColorizationType, with ByInverter preselected, and on OK colours the
 * drawing's mapping strings through CommandRunner, then closes with a true dialog result.
 */
using System;
using System.Windows;
using Autodesk.AutoCAD.ApplicationServices;
using Solar.Core;
using SolarRooftop.StringMapping;

namespace SolarRooftop.Windows
{
    /// <summary>
    /// Asks what the mapping strings of the drawing are coloured by, and colours them.
    /// </summary>
    public partial class WindowStringColorization : Window
    {
        private readonly Document _doc;

        public WindowStringColorization(Document doc)
        {
            InitializeComponent();
            _doc = doc;
            comboBoxType.ItemsSource = Enum.GetValues(typeof(ColorizationType));
            comboBoxType.SelectedItem = ColorizationType.ByInverter;
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            var type = (ColorizationType)comboBoxType.SelectedItem;
            // The colorizer is created inside the lambda, so it is built only when CommandRunner
            // calls it with its progress reporter. Only the type comes from the combo box; the
            // mode is always OnStrings.
            new CommandRunner(progress => ModuleColorizatorForStringPlan.Create(_doc).Execute(ColorizationMode.OnStrings, type, progress)).Execute(true);
            DialogResult = true;
        }
    }
}
