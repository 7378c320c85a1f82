/*
 * Builds the system configuration ribbon tab, with one button per command; the button's text is
 * its command name less the prefix, and clicking runs that command. Update enables each insert
 * button only while the drawing's configuration holds a device of that kind whose handle is empty,
 * meaning it is not yet placed. The window and catalogue buttons have no entry in the table and
 * are left as they are. Recreate calls Update once so the buttons start in the right state.
 */
using System.Linq;
using Autodesk.Windows;
using Solar.Core;
using Solar.Core.Constants;

namespace SolarRooftop.Ribbon
{
    /// <summary>
    /// The tab of the system configuration: its window, the catalogue's device windows, and the
    /// inserting of the configuration's devices.
    /// </summary>
    internal static class RibbonSystemConfig
    {
        public static RibbonTab Tab { get; private set; }

        /// <summary>
        /// Makes a new tab each time, so callers must take Tab again after calling this.
        /// </summary>
        public static void Recreate()
        {
            var panel = new RibbonPanelSource { Title = "System Configuration" };
            foreach (var command in new[]
            {
                CommandNames.NewSystemConfig, CommandNames.Transformers, CommandNames.LVCabinets, CommandNames.Inverters, CommandNames.StringCombinerBoxes, CommandNames.YConnectors,
                CommandNames.InsertTransformers, CommandNames.InsertLVCabinets, CommandNames.InsertInverters, CommandNames.InsertInvertersAuto,
                CommandNames.InsertStringCombinerBoxes, CommandNames.InsertStringCombinerBoxesAuto, CommandNames.InsertYConnectors, CommandNames.InsertYConnectorsAutomatic,
            })
            {
                panel.Items.Add(new RibbonButton { Id = command, Text = command.Replace("Prirador_", ""), CommandParameter = command });
            }

            Tab = new RibbonTab { Id = RibbonTabIds.SystemConfig, Title = "System Configuration" };
            Tab.Panels.Add(new RibbonPanel { Source = panel });
            Update();
        }

        /// <summary>
        /// An insert button can be used while the drawing's configuration has a device of its kind
        /// that is not placed.
        /// </summary>
        public static void Update()
        {
            var doc = AcadUtility.ActiveDocument;
            // With no tab or no active document there is nothing to check, and the buttons keep
            // their last state.
            if (Tab == null || doc == null)
            {
                return;
            }

            // Loaded fresh on every call, so the buttons follow the configuration as it is stored
            // in the drawing now.
            var config = SystemConfig.Load(doc.Database);
            // Manual and automatic insert commands share a device kind, so both are enabled or
            // disabled together.
            var unplaced = new (string Command, DevicePlacer.DeviceKind Kind)[]
            {
                (CommandNames.InsertTransformers, DevicePlacer.Transformers), (CommandNames.InsertLVCabinets, DevicePlacer.LVCabinets),
                (CommandNames.InsertInverters, DevicePlacer.Inverters), (CommandNames.InsertInvertersAuto, DevicePlacer.Inverters),
                (CommandNames.InsertStringCombinerBoxes, DevicePlacer.StringCombinerBoxes), (CommandNames.InsertStringCombinerBoxesAuto, DevicePlacer.StringCombinerBoxes),
                (CommandNames.InsertYConnectors, DevicePlacer.YConnectors), (CommandNames.InsertYConnectorsAutomatic, DevicePlacer.YConnectors),
            };
            foreach (var button in Tab.Panels.SelectMany(p => p.Source.Items))
            {
                var insert = unplaced.FirstOrDefault(u => u.Command == button.Id);
                // A button not in the table gets a default tuple whose Kind is null, and so is
                // skipped.
                if (insert.Kind != null)
                {
                    // Enabled when at least one item has a null or empty handle; with no items of
                    // the kind at all it is disabled.
                    button.IsEnabled = insert.Kind.Items(config).Any(i => string.IsNullOrEmpty(insert.Kind.GetHandle(i)));
                }
            }
        }
    }
}
