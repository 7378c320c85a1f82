/*
 * Provides two road commands: one draws a new road and one converts existing geometry to a road.
 * Each also creates a keepout zone around the resulting entity. Both first show a dialog whose
 * values are kept in instance fields in millimetres, and the hatch type then selects the road's
 * layer, entity type name and drawing size. Because the methods are instance methods, AutoCAD
 * keeps an instance per document, so the last dialog values are offered again next time in that
 * drawing.
 */
using System;

using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Solar.Core;
using Solar.Standalone;
using SolarRooftop.MVVM.ViewModels;
using SolarRooftop.Windows;

namespace SolarRooftop.Commands
{
    internal class CommandCivilRoad
    {
        /// <summary>
        /// Values are stored in millimetres and converted to the current units only when shown or
        /// drawn; the keepout zone starts at 0 and the width at 1000 mm.
        /// </summary>
        private double _keepout_zone;
        private double _road_width = 1000;
        private string _road_hatch_type = AppConstants.RoadGravelType;

        /// <summary>
        /// Fills the dialog with the stored values converted to current units, then converts the
        /// entered values back to millimetres with rounding. Returns false, leaving the fields
        /// unchanged, when the dialog is not confirmed.
        /// </summary>
        private bool GetRequestData()
        {
            double road_width = VSUnitsconverter.ConvertMMRounded(_road_width, DrawingUnitsManager.CurrentUnits);
            double keepout_zone = VSUnitsconverter.ConvertMMRounded(_keepout_zone, DrawingUnitsManager.CurrentUnits);
            var form = new WindowRoad(road_width, _road_hatch_type, keepout_zone);
            form.Title = AppConstants.PnName_CivilRoad;
            // A null dialog result counts as cancel, just like false.
            if (!UIUtility.ShowModalWindow(form).GetValueOrDefault())
            {
                return false;
            }
            RoadViewModel model = (RoadViewModel)form.DataContext;
            _road_width = VSUnitsconverter.ConvertToMMRounded(model.RoadWidth, DrawingUnitsManager.CurrentUnits);
            _road_hatch_type = model.RoadHatchType;
            _keepout_zone = VSUnitsconverter.ConvertToMMRounded(model.KeepoutZone, DrawingUnitsManager.CurrentUnits);
            return true;
        }

        /// <summary>
        /// Maps the hatch type to a layer, a feature name and a drawing size: asphalt 200 mm,
        /// gravel 50 mm and concrete 5 mm. Any other type throws, and the calling command catches
        /// and logs that exception.
        /// </summary>
        private RoadAttributes GetAttributesToDraw()
        {
            if (_road_hatch_type == AppConstants.RoadAsphaltType)
            {
                return new RoadAttributes
                {
                    _infoItem = LayersInformation.Instance.CivilRoadAsphalt,
                    _civilEntityType = AppConstants.PnName_CivilRoadAsphalt,
                    _drawingSize = 200
                };
            }
            else if (_road_hatch_type == AppConstants.RoadGravelType)
            {
                return new RoadAttributes
                {
                    _infoItem = LayersInformation.Instance.CivilRoadGravel,
                    _civilEntityType = AppConstants.PnName_CivilRoadGravel,
                    _drawingSize = 50
                };
            }
            else if (_road_hatch_type == AppConstants.RoadConcreteType)
            {
                return new RoadAttributes
                {
                    _infoItem = LayersInformation.Instance.CivilRoadConcrete,
                    _civilEntityType = AppConstants.PnName_CivilRoadConcrete,
                    _drawingSize = 5
                };
            }
            else
            {
                throw new System.Exception(AppConstants.ErrorWrongRoadType);
            }
        }

        [CommandMethod("Prirador_CivilDrawRoad")]
        public void DrawRoad()
        {
            try
            {
                // The dialog comes before usage is recorded and before the active document check,
                // so a cancelled dialog records no usage.
                if (!GetRequestData())
                    return;
                // Контроль использования ФУНКЦИИ
                FeatureUsage.OnFeatureUsed(AppConstants.TabName_Bases, AppConstants.PnName_CivilDrawRoad);
                if (AcadUtility.ActiveDocument == null)
                {
                    return;
                }
                DrawingUnits units = DrawingUnitsManager.CurrentUnits;
                CivilDrawPath entitydrawer = new CivilDrawPath(AcadUtility.ActiveDocument);
                // Each GetAttributesToDraw call rebuilds the attributes for the same hatch type.
                // The drawing size and road width are converted to current units, and the new
                // road's id comes back through the out parameter.
                entitydrawer.CreateRoad(GetAttributesToDraw()._infoItem, VSUnitsconverter.ConvertMMRounded(GetAttributesToDraw()._drawingSize, units), VSUnitsconverter.ConvertMMRounded(_road_width, units), GetAttributesToDraw()._civilEntityType, _road_hatch_type, out ObjectId entityId);
                // The keepout worker gets the stored millimetre value as is, without converting it
                // to drawing units.
                KeepoutZonesWorker worker = new KeepoutZonesWorker(_keepout_zone);
                worker.CreateSingleRoadZone(entityId);
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
            }
        }

        [CommandMethod("Prirador_CivilConvertToRoad")]
        public void ConvertToRoad()
        {
            try
            {
                if (!GetRequestData())
                    return;
                // Контроль использования ФУНКЦИИ
                FeatureUsage.OnFeatureUsed(AppConstants.TabName_Bases, AppConstants.PnName_CivilConvertToRoad);
                if (AcadUtility.ActiveDocument == null)
                {
                    return;
                }
                DrawingUnits units = DrawingUnitsManager.CurrentUnits;
                CivilDrawPath entitydrawer = new CivilDrawPath(AcadUtility.ActiveDocument);
                // Same arguments and follow-up keepout zone as the draw command, but ConvertToRoad
                // is called instead of CreateRoad.
                entitydrawer.ConvertToRoad(GetAttributesToDraw()._infoItem, VSUnitsconverter.ConvertMMRounded(GetAttributesToDraw()._drawingSize, units), VSUnitsconverter.ConvertMMRounded(_road_width, units), GetAttributesToDraw()._civilEntityType, _road_hatch_type, out ObjectId entityId);
                KeepoutZonesWorker worker = new KeepoutZonesWorker(_keepout_zone);
                worker.CreateSingleRoadZone(entityId);
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }

}
