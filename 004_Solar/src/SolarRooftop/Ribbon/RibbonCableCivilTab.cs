using System.Linq;
using Autodesk.Windows;
using Solar.Core;
using Solar.Core.Constants;

namespace SolarRooftop.Ribbon
{
    /// <summary>
    /// The tab of the cable commands: the cable type a drawn tray path gets, and the buttons of
    /// the tray path, the cable count, the routing and the deleting of routings.
    /// </summary>
    internal static class RibbonCableCivilTab
    {
        public const string TabId = RibbonTabIds.CableCivil;
        public const string PlaceCableTraysBtnId = "PlaceCableTrays";
        public const string DeleteRoutingsBtnId = "DeleteRoutings";
        public const string ConnectDevicesBtnId = "ConnectDevices";
        private const string CableTypeComboId = "CableType";

        public static RibbonTab Tab { get; private set; }

        public static void Recreate()
        {
            var panel = new RibbonPanelSource { Title = "Cables" };
            panel.Items.Add(new RibbonCombo { Id = CableTypeComboId, Text = "Cable type" });
            panel.Items.Add(new RibbonButton { Id = PlaceCableTraysBtnId, Text = "Cable Tray Path", CommandParameter = "Prirador_CableTrayPath" });
            panel.Items.Add(new RibbonButton { Id = CommandNames.ConvertToTrayPath, Text = "Convert To Tray Path", CommandParameter = CommandNames.ConvertToTrayPath });
            panel.Items.Add(new RibbonButton { Id = CommandNames.CableCount, Text = AppConstants.PnName_CableCount, CommandParameter = CommandNames.CableCount });
            panel.Items.Add(new RibbonButton { Id = ConnectDevicesBtnId, Text = CommandNames.RouteCablesUI, CommandParameter = CommandNames.RouteCables });
            panel.Items.Add(new RibbonButton { Id = DeleteRoutingsBtnId, Text = "Delete Routings", CommandParameter = CommandNames.DCCalcRoutingsDelete });
            Tab = new RibbonTab { Id = TabId, Title = "Cable & Civil" };
            Tab.Panels.Add(new RibbonPanel { Source = panel });
            Update();
        }

        /// <summary>
        /// Lists the cable types again; the chosen one stays chosen while it is still listed.
        /// </summary>
        public static void Update()
        {
            var combo = GetCableTypes();
            if (combo == null)
            {
                return;
            }

            var current = combo.Current as string;
            combo.Items.Clear();
            combo.Items.Add(LayersInformation.Instance.TrayNameRoofNotSelectedForDisplay);
            foreach (var name in LayersInformation.Instance.TrenchTrayLayerInfoItemByDisplayName.Keys)
            {
                combo.Items.Add(name);
            }

            combo.Current = combo.Items.Contains(current) ? current : combo.Items[0];
        }

        /// <summary>
        /// The cable type the tab shows, or the placeholder of none.
        /// </summary>
        public static string GetCurrentLayerText()
        {
            return GetCableTypes()?.Current as string ?? LayersInformation.Instance.TrayNameRoofNotSelectedForDisplay;
        }

        private static RibbonCombo GetCableTypes()
        {
            return Tab?.Panels.SelectMany(p => p.Source.Items).OfType<RibbonCombo>().FirstOrDefault(c => c.Id == CableTypeComboId);
        }
    }
}
