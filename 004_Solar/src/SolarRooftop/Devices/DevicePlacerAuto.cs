using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Solar.Core;
using Solar.Standalone;

namespace SolarRooftop
{
    /// <summary>
    /// Places all the devices of a kind that are not placed yet by itself, in the caller's
    /// transaction: each in the row of the device it feeds, in the first place to its right that
    /// stands a metre from what already stands there. An inverter goes beside its LV cabinet, a
    /// string combiner box beside its inverter, a Y-connector beside its string combiner box or,
    /// without one, its inverter. A device whose neighbour is not placed is not placed either, and
    /// that is told.
    /// </summary>
    public class DevicePlacerAuto
    {
        private readonly Document _doc;
        private readonly Transaction _tr;

        public DevicePlacerAuto(Document doc, Transaction tr)
        {
            _doc = doc;
            _tr = tr;
        }

        public enum DeviceType
        {
            Inverter,
            StringCombinerBox,
            YConnector,
        }

        public void PlaceAll(DeviceType type)
        {
            var db = _doc.Database;
            var config = SystemConfig.Load(db, _tr);
            var kind = type == DeviceType.Inverter ? DevicePlacer.Inverters : type == DeviceType.StringCombinerBox ? DevicePlacer.StringCombinerBoxes : DevicePlacer.YConnectors;
            var unplaced = kind.Items(config).Where(i => string.IsNullOrEmpty(kind.GetHandle(i))).ToList();
            if (unplaced.Count == 0)
            {
                Logger.Error(ErrorMessages.AllDevicesAlreadyPlaced(kind.Name));
                return;
            }

            var gap = VSUnitsconverter.ConvertMMUnrounded(1000, DrawingUnitsManager.CurrentUnits);
            foreach (var item in unplaced)
            {
                var (handle, missing) = GetNeighbour(item, type);
                if (string.IsNullOrEmpty(handle) || !db.TryGetObjectId(new Handle(System.Convert.ToInt64(handle, 16)), out var neighbourId))
                {
                    Logger.Error(missing);
                    continue;
                }

                var neighbour = (BlockReference)_tr.GetObject(neighbourId, OpenMode.ForRead);
                var (width, depth) = kind.GetSize(item);
                var left = GetRowPlace(config, neighbour, width, depth, gap);
                kind.Insert(item, new Point3d(left + width / 2, neighbour.Position.Y, neighbour.Position.Z), db, _tr);
            }

            config.Save(db, _tr);
        }

        /// <summary>
        /// The left end of the first place right of the neighbour, as wide and deep as the device
        /// that goes there, that stands a gap from the placed devices in the neighbour's row.
        /// </summary>
        private double GetRowPlace(SystemConfig config, BlockReference neighbour, double width, double depth, double gap)
        {
            var left = neighbour.Position.X + neighbour.ScaleFactors.X / 2 + gap;
            var row = new System.Collections.Generic.List<BlockReference>();
            foreach (var handle in config.GetAllItems().SelectMany(i => new[] { i.PlacedHandle, (i as MPPInput)?.StringCombinerBoxHandle }).Where(h => !string.IsNullOrEmpty(h)))
            {
                if (_doc.Database.TryGetObjectId(new Handle(System.Convert.ToInt64(handle, 16)), out var id) && _tr.GetObject(id, OpenMode.ForRead) is BlockReference device
                    && System.Math.Abs(device.Position.Y - neighbour.Position.Y) < (device.ScaleFactors.Y + depth) / 2)
                {
                    row.Add(device);
                }
            }

            // Taken from the left, a device too near the place moves it to a gap past that device.
            foreach (var device in row.OrderBy(d => d.Position.X - d.ScaleFactors.X / 2))
            {
                if (device.Position.X - device.ScaleFactors.X / 2 < left + width + gap - 1e-6 && device.Position.X + device.ScaleFactors.X / 2 > left - gap + 1e-6)
                {
                    left = device.Position.X + device.ScaleFactors.X / 2 + gap;
                }
            }

            return left;
        }

        /// <summary>
        /// The handle of the placed device the item goes beside, and what to tell when there is
        /// none.
        /// </summary>
        private static (string Handle, string Missing) GetNeighbour(BaseConfigItem item, DeviceType type)
        {
            var inverter = SystemConfig.GetInverterForChild(item);
            switch (type)
            {
                case DeviceType.Inverter:
                    return (item.Parent?.PlacedHandle, ErrorMessages.NoLVCabinet);
                case DeviceType.StringCombinerBox:
                    return (inverter?.PlacedHandle, ErrorMessages.NoInverter);
                default:
                    return item.Parent is MPPInput { StringCombinerBox: not null } input
                        ? (input.StringCombinerBoxHandle, ErrorMessages.NoStringCombinerBox)
                        : (inverter?.PlacedHandle, ErrorMessages.NoInverter);
            }
        }
    }
}
