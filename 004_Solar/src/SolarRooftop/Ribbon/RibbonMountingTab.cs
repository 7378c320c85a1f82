using Autodesk.Windows;
using Solar.Core.Constants;

namespace SolarRooftop.Ribbon
{
    /// <summary>
    /// The tab of the mounting system commands.
    /// </summary>
    internal static class RibbonMountingTab
    {
        public static RibbonTab Tab { get; private set; }

        public static void Init()
        {
            Tab = new RibbonTab { Id = RibbonTabIds.MountingSystem, Title = "Mounting System" };
        }
    }
}
