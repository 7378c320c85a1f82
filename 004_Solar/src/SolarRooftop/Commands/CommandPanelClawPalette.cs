/*
 * Records feature usage and shows the palette by setting Visible on its shared Instance.
 * Exceptions are reported through the Error extension.
 */
using System;

using Autodesk.AutoCAD.Runtime;

using Solar.Core;
using SolarRooftop.Palettes;

namespace SolarRooftop.Commands
{
    static class CommandPanelClawPalette
    {
        [CommandMethod("Prirador_PanelClawPalettes")]
        public static void ExecutePanelClawPallete()
        {
            try
            {
                FeatureUsage.OnFeatureUsed();
                PanelClawPalette.Instance.Visible = true;
            }
            catch (System.Exception ex)
            {
                ex.Error();
            }
        }
    }
}
