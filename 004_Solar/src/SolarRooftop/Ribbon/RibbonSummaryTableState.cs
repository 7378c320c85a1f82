/*
 * Keeps the Installed Systems toggle on the main ribbon tab in step with whether the summary
 * palette is visible. Init adds the button's panel when the current tab lacks it, which covers a
 * tab newly recreated. It subscribes to the palette's state changes only once, so repeated calls
 * do not stack handlers. Update finds the button and copies the palette's visibility into its
 * checked state.
 */
using System.Linq;
using Autodesk.Windows;
using SolarRooftop.Palettes;

namespace SolarRooftop.Ribbon
{
    /// <summary>
    /// The ribbon's view of the summary table palette: the main tab's Installed Systems button is
    /// pressed while the palette shows.
    /// </summary>
    internal static class RibbonSummaryTableState
    {
        private const string InstalledSystemsId = "InstalledSystems";
        /// <summary>
        /// Guards the one-time subscription; the panel check above still runs on every call.
        /// </summary>
        private static bool _initialized;

        public static void Init()
        {
            // Searches every panel's items by id, so calling Init twice on the same tab adds no
            // second button.
            if (RibbonMain.Tab != null && !RibbonMain.Tab.Panels.SelectMany(p => p.Source.Items).Any(i => i.Id == InstalledSystemsId))
            {
                var panel = new RibbonPanelSource { Title = "Summary" };
                panel.Items.Add(new RibbonToggleButton { Id = InstalledSystemsId, Text = "Installed Systems" });
                RibbonMain.Tab.Panels.Add(new RibbonPanel { Source = panel });
            }

            if (_initialized)
            {
                return;
            }

            _initialized = true;
            PaletteSummary.Instance.StateChanged += (sender, e) => Update();
        }

        public static void Update()
        {
            // Returns with no change when there is no tab or the button is not on it.
            var button = RibbonMain.Tab?.Panels.SelectMany(p => p.Source.Items).OfType<RibbonToggleButton>().FirstOrDefault(i => i.Id == InstalledSystemsId);
            if (button != null)
            {
                button.IsChecked = PaletteSummary.Instance.Visible;
            }
        }
    }
}
