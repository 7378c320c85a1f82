using System.Windows;
using Autodesk.AutoCAD.ApplicationServices;

namespace SolarRooftop.Windows
{
    /// <summary>
    /// Routes the drawing's cables.
    /// </summary>
    public partial class WindowCalcRouting : Window
    {
        private readonly Document _doc;

        public WindowCalcRouting(Document doc)
        {
            InitializeComponent();
            _doc = doc;
        }
    }
}
