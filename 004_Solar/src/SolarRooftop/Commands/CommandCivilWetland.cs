/*
 * Registers five AutoCAD commands, each of which starts a CivilDrawPolyline on a wetland layer.
 * Every command records feature usage and returns if no document is active. It then passes a fixed
 * number through ConvertMMRounded with the current drawing units and gives the layer, that value,
 * a command name and a group argument to CivilDrawPolyline before calling Execute. Exceptions are
 * caught in each command and logged.
 */
using Autodesk.AutoCAD.Runtime;
using Solar.Core;
using Solar.Standalone;

namespace SolarRooftop.Commands
{
    internal static class CommandCivilWetland
    {
        [CommandMethod("Prirador_CivilWetlandCulvert")]
        public static void CivilWetlandCulvert()
        {
            try
            {
                // Culvert, swales and aprons all report the same CivilWetlands feature name, so
                // usage records do not tell them apart.
                FeatureUsage.OnFeatureUsed(FeatureName.CivilWetlands);
                if (AcadUtility.ActiveDocument is null)
                    return;
                var units = DrawingUnitsManager.CurrentUnits;
                // Culvert uses 100, as basin does. Silt fence uses 50, and swales and aprons use
                // 200.
                CivilDrawPolyline drawCivilWetlandCulvert = new CivilDrawPolyline(AcadUtility.ActiveDocument,
                    LayersInformation.Instance.CivilWetlandCulvert,
                    VSUnitsconverter.ConvertMMRounded(100, units), CivilCommandNames.PriradorCivilWetlandCulvert, CivilGroupNames.PriradorCivilWetland);
                drawCivilWetlandCulvert.Execute();
            }
            catch (System.Exception e)
            {
                Logger.Error(e);
            }
        }

        [CommandMethod("Prirador_CivilWetlandSwales")]
        public static void CivilWetlandSwales()
        {
            try
            {
                // Shares the CivilWetlands feature name with culvert and aprons.
                FeatureUsage.OnFeatureUsed(FeatureName.CivilWetlands);
                if (AcadUtility.ActiveDocument is null)
                    return;
                var units = DrawingUnitsManager.CurrentUnits;
                // Swales and aprons both use 200 and the shared wetland group, and differ only by
                // layer and command name.
                CivilDrawPolyline drawCivilWetlandSwales = new CivilDrawPolyline(AcadUtility.ActiveDocument,
                    LayersInformation.Instance.CivilWetlandSwales,
                    VSUnitsconverter.ConvertMMRounded(200, units), CivilCommandNames.PriradorCivilWetlandSwales,  CivilGroupNames.PriradorCivilWetland);
                drawCivilWetlandSwales.Execute();
            }
            catch (System.Exception e)
            {
                Logger.Error(e);
            }
        }

        [CommandMethod("Prirador_CivilWetlandAprons")]
        public static void CivilWetlandAprons()
        {
            try
            {
                FeatureUsage.OnFeatureUsed(FeatureName.CivilWetlands);
                if (AcadUtility.ActiveDocument is null)
                    return;
                var units = DrawingUnitsManager.CurrentUnits;
                CivilDrawPolyline drawCivilWetlandAprons = new CivilDrawPolyline(AcadUtility.ActiveDocument,
                    LayersInformation.Instance.CivilWetlandAprons,
                    VSUnitsconverter.ConvertMMRounded(200, units), CivilCommandNames.PriradorCivilWetlandAprons, CivilGroupNames.PriradorCivilWetland);
                drawCivilWetlandAprons.Execute();
            }
            catch (System.Exception e)
            {
                Logger.Error(e);
            }
        }

        [CommandMethod("Prirador_CivilWetlandSiltfence")]
        public static void CivilWetlandSiltfence()
        {
            try
            {
                // Silt fence reports its own fence feature name rather than CivilWetlands.
                FeatureUsage.OnFeatureUsed(FeatureName.CivilWetlandFences);
                if (AcadUtility.ActiveDocument is null)
                    return;
                var units = DrawingUnitsManager.CurrentUnits;
                // This is the only wetland command that passes string.Empty instead of
                // CivilGroupNames.PriradorCivilWetland, and it uses 50. Both match the tree stump
                // and tree removal commands.
                CivilDrawPolyline drawCivilWetlandSiltfence = new CivilDrawPolyline(AcadUtility.ActiveDocument,
                    LayersInformation.Instance.CivilWetlandSiltfence,
                    VSUnitsconverter.ConvertMMRounded(50, units),
                    CivilCommandNames.PriradorCivilWetlandSiltfence,
                    string.Empty);
                drawCivilWetlandSiltfence.Execute();
            }
            catch (System.Exception e)
            {
                Logger.Error(e);
            }
        }

        [CommandMethod("Prirador_CivilWetlandBasin")]
        public static void CivilWetlandBasin()
        {
            try
            {
                // Basin reports its own feature name but shares the value 100 and the wetland
                // group with culvert.
                FeatureUsage.OnFeatureUsed(FeatureName.CivilWetlandBasin);
                if (AcadUtility.ActiveDocument is null)
                    return;
                var units = DrawingUnitsManager.CurrentUnits;
                CivilDrawPolyline drawCivilWetlandBasin = new CivilDrawPolyline(AcadUtility.ActiveDocument,
                    LayersInformation.Instance.CivilWetlandBasin,
                    VSUnitsconverter.ConvertMMRounded(100, units), CivilCommandNames.PriradorCivilWetlandBasin, CivilGroupNames.PriradorCivilWetland);
                drawCivilWetlandBasin.Execute();
            }
            catch (System.Exception e)
            {
                // As in every command here, the error is logged and not rethrown.
                Logger.Error(e);
            }
        }
    }
}
