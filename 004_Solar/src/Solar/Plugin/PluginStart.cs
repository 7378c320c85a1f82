using Autodesk.AutoCAD.Runtime;
using Solar.Core;
using Solar.Standalone;
using SolarRooftop.Ribbon;

namespace Solar.Plugin
{
    /// <summary>
    /// The class the CAD program calls when it loads the plug-in.
    /// </summary>
    public class PluginStart : IExtensionApplication
    {
        public void Initialize()
        {
            VSUnitsconverter.CurrentUnits = DrawingUnitsManager.Instance;
            RibbonManager.Init();
        }

        public void Terminate()
        {
        }
    }
}
