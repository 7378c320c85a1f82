/*
 * Builds the mounting system tab: a single panel holding the PanelClaw toggle, which carries the
 * palette command as its parameter.
 */
using Autodesk.Windows;
using Solar.Core.Constants;

namespace SolarRooftop.Ribbon
{
    /// <summary>
    /// The tab of the mounting system commands; its PanelClaw button shows whether the PanelClaw
    /// palette is open.
    /// </summary>
    internal static class RibbonMountingTab
    {
        /// <summary>
        /// One static button is shared by every tab Init makes, so its checked state outlives a
        /// rebuilt tab.
        /// </summary>
        private static readonly RibbonToggleButton PanelClawButton = new RibbonToggleButton { Id = "PanelClawPalettes", Text = "PanelClaw", CommandParameter = "Prirador_PanelClawPalettes" };

        public static RibbonTab Tab { get; private set; }

        public static bool TogglePanelClawButtonChecked
        {
            get => PanelClawButton.IsChecked;
            set => PanelClawButton.IsChecked = value;
        }

        /// <summary>
        /// Each call makes a new Tab, replacing the previous one.
        /// </summary>
        public static void Init()
        {
            var panel = new RibbonPanelSource { Title = "Mounting System" };
            panel.Items.Add(PanelClawButton);
            Tab = new RibbonTab { Id = RibbonTabIds.MountingSystem, Title = "Mounting System" };
            Tab.Panels.Add(new RibbonPanel { Source = panel });
        }
    }
}
