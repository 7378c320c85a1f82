using Autodesk.AutoCAD.Runtime;

namespace SolarRooftop.Ribbon
{
    /// <summary>
    /// The class the CAD program calls when it loads the plug-in.
    /// </summary>
    public class PluginStart : IExtensionApplication
    {
        public void Initialize()
        {
            // RibbonManager.Init() is called here once RibbonManager compiles.
        }

        public void Terminate()
        {
        }
    }
}
