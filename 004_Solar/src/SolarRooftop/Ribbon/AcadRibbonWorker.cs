using System.Linq;
using Autodesk.Windows;
using Solar.Core.Constants;

namespace SolarRooftop.Ribbon
{
    internal static class AcadRibbonWorker
    {
        /// <summary>
        /// The CAD program builds its ribbon after it starts, so there may be none yet.
        /// </summary>
        public static bool HasRibbon => ComponentManager.Ribbon != null;

        public static bool IsInCurrentRibbon(RibbonTab tab)
        {
            return HasRibbon && tab != null && ComponentManager.Ribbon.Tabs.Contains(tab);
        }

        /// <summary>
        /// A forced reload takes the plug-in's tabs off the ribbon, so they are made anew.
        /// </summary>
        public static void Reload(bool force)
        {
            if (!force || !HasRibbon)
            {
                return;
            }

            foreach (var tab in ComponentManager.Ribbon.Tabs.Where(t => t.Id != null && t.Id.StartsWith(RibbonTabIds.Prirador)).ToList())
            {
                ComponentManager.Ribbon.Tabs.Remove(tab);
            }
        }

        /// <summary>
        /// Puts the tab on the ribbon when it is not there and makes it the active tab. False when
        /// there is no ribbon or no tab.
        /// </summary>
        public static bool Show(RibbonTab tab)
        {
            if (!HasRibbon || tab == null)
            {
                return false;
            }

            if (!IsInCurrentRibbon(tab))
            {
                ComponentManager.Ribbon.Tabs.Add(tab);
            }

            ComponentManager.Ribbon.ActiveTab = tab;
            return true;
        }
    }
}
