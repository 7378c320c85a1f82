using Autodesk.Windows;
using Solar.Core.Constants;

namespace SolarRooftop.Ribbon
{
    /// <summary>
    /// The tab of the string mapping commands, shown while they run.
    /// </summary>
    internal static class RibbonMappingStringTab
    {
        public static RibbonTab Tab { get; private set; }

        public static void Init()
        {
            Tab = new RibbonTab { Id = RibbonTabIds.StringMapping, Title = "String Mapping" };
        }
    }
}
