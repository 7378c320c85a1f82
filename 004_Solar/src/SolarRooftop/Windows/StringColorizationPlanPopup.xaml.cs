/*
 * Offers every colorization type, starting on ByString, and on OK colours the active drawing's
 * modules by the chosen type through a command runner that supplies progress. Colouring always
 * goes onto modules, never onto strings.
 */
using System;
using System.Windows;
using Solar.Core;
using SolarRooftop.StringMapping;

namespace SolarRooftop.Windows
{
    /// <summary>
    /// Asks what the string plan's modules are coloured by, and colours them.
    /// </summary>
    public partial class StringColorizationPlanPopup : Window
    {
        public StringColorizationPlanPopup()
        {
            InitializeComponent();
            comboBoxType.ItemsSource = Enum.GetValues(typeof(ColorizationType));
            comboBoxType.SelectedItem = ColorizationType.ByString;
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            var type = (ColorizationType)comboBoxType.SelectedItem;
            new CommandRunner(progress => ModuleColorizatorForStringPlan.Create(AcadUtility.ActiveDocument).Execute(ColorizationMode.OnModules, type, progress)).Execute(true);
            // Setting DialogResult closes the window as accepted.
            DialogResult = true;
        }
    }
}
