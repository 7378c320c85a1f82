/*
 * Holds the plug-in's main ribbon tab, which other ribbon code adds panels to.
 */
using Autodesk.Windows;
using Solar.Core.Constants;

namespace SolarRooftop.Ribbon
{
    /// <summary>
    /// The plug-in's main ribbon tab.
    /// </summary>
    internal static class RibbonMain
    {
        public static RibbonTab Tab { get; private set; }

        /// <summary>
        /// Replaces the tab with a new, empty one, so panels added to the old tab must be added
        /// again afterwards.
        /// </summary>
        public static void Recreate()
        {
            Tab = new RibbonTab { Id = RibbonTabIds.Prirador, Title = RibbonManager.PriradorCADTabName };
        }
    }
}
