using Autodesk.AutoCAD.ApplicationServices;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace SolarRooftop.Ribbon
{
    /// <summary>
    /// Keeps the main tab in step with the current drawing: it can be used only while a drawing
    /// is open.
    /// </summary>
    internal static class RibbonDynamicState
    {
        private static bool _initialized;

        public static void Init()
        {
            if (_initialized)
            {
                return;
            }

            _initialized = true;
            Application.DocumentManager.DocumentBecameCurrent += (sender, e) => Update(e.Document);
        }

        public static void Update(Document doc)
        {
            if (RibbonMain.Tab != null)
            {
                RibbonMain.Tab.IsEnabled = doc != null;
            }
        }
    }
}
