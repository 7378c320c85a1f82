using System.Collections.Generic;
using System.Windows;
using Autodesk.AutoCAD.ApplicationServices;
using Solar.Core;
using SolarLayout.Builder;

namespace SolarLayout.Windows
{
    /// <summary>
    /// Asks which rack to build with; Build then asks in the drawing for the boundaries to fill
    /// and fills them. In rebuild mode no rack is asked for: the boundaries that hold a layout
    /// are built again with the racks they carry.
    /// </summary>
    public partial class WindowBuild : Window
    {
        private readonly LayoutBuilder _builder;
        private readonly Document _doc;
        private readonly bool _rebuild;

        public WindowBuild(List<Rack> racks, Document doc, bool rebuild)
        {
            InitializeComponent();
            _builder = new LayoutBuilder(doc);
            _doc = doc;
            _rebuild = rebuild;
            comboBoxRacks.ItemsSource = racks;
            comboBoxRacks.SelectedIndex = racks.Count > 0 ? 0 : -1;
            comboBoxRacks.IsEnabled = !rebuild;
        }

        private void ButtonBuild_Click(object sender, RoutedEventArgs e)
        {
            if (_rebuild)
            {
                _builder.Rebuild();
                Close();
                return;
            }

            if (!(comboBoxRacks.SelectedItem is Rack rack))
            {
                Logger.Error(ErrorMessages.SelectRack);
                return;
            }

            // The boundaries are picked in the drawing, so the window gives way until then.
            Hide();
            _builder.Build(rack, LayoutBoundary.SelectToFill(_doc));
            Close();
        }
    }
}
