using Autodesk.AutoCAD.DatabaseServices;
using Solar.Core;
using Solar.Core.Constants;

namespace SolarRooftop
{
    public static class Project
    {
        /// <summary>
        /// Makes the text styles and the roof and cable layers the plug-in draws with, where the
        /// drawing lacks them.
        /// </summary>
        public static void CreateStylesAndLayers(Database db, Transaction tr)
        {
            TextStyleWorker.CreateDefaultStyle(db, tr);
            TextStyleWorker.CreateTextStyle(TextStyleNames.Numbering, AppConstants.TextFontFile_Default, 0, db, tr);
            var layers = LayersInformation.Instance;
            foreach (var layer in new[] { layers.RoofSurface, layers.RoofWall, layers.RoofObstacle, layers.CableCount })
            {
                layer.Create(db, tr);
            }

            foreach (var tray in layers.TrenchTrayLayerInfoItemByDisplayName.Values)
            {
                tray.TrayInfo.Create(db, tr);
            }
        }
    }
}
