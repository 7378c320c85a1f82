using System.Windows;
using Autodesk.AutoCAD.ApplicationServices;
using SolarRooftop.StringMapping;

namespace SolarRooftop.Windows.StringParams
{
    /// <summary>
    /// Asks what joins a wiring group's name and a string's number in the labels, and labels the
    /// mapping strings.
    /// </summary>
    public partial class WindowReLabelStrings : Window
    {
        private readonly Document _doc;

        public WindowReLabelStrings(Document doc)
        {
            InitializeComponent();
            _doc = doc;
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            new ReLabelStings(_doc).Relabel(textBoxSeparator.Text);
            DialogResult = true;
        }
    }
}
