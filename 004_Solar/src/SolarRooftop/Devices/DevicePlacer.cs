using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Solar.Core;
using Solar.Core.Constants;
using Solar.Standalone;

namespace SolarRooftop
{
    /// <summary>
    /// Places the devices of the drawing's system configuration that are not placed yet, each at
    /// the point the user gives. A device is its kind's block, a unit square scaled to the
    /// device's width and depth (a metre where it has none), on the electrical devices layer,
    /// marked with the id of its configuration item, which keeps the block's handle.
    /// </summary>
    public static class DevicePlacer
    {
        internal static readonly DeviceKind Transformers = new DeviceKind("transformers", BlockNames.Transformer, c => c.Transformers, i => ((TransformerConfigItem)i).Device);
        internal static readonly DeviceKind LVCabinets = new DeviceKind("LV cabinets", BlockNames.LVCabinet, c => c.GetAllItems().OfType<LVCabinetConfigItem>(), i => ((LVCabinetConfigItem)i).Device);
        internal static readonly DeviceKind Inverters = new DeviceKind("inverters", BlockNames.Inverter, c => c.GetAllItems().OfType<InverterConfigItem>(), i => ((InverterConfigItem)i).Device);
        internal static readonly DeviceKind YConnectors = new DeviceKind("Y-connectors", BlockNames.YConnector, c => c.GetAllItems().OfType<YConnectorConfigItem>(), i => ((YConnectorConfigItem)i).Device);

        /// <summary>
        /// A string combiner box is kept by the MPP input it feeds.
        /// </summary>
        internal static readonly DeviceKind StringCombinerBoxes = new DeviceKind("string combiner boxes", BlockNames.StringCombinerBox,
            c => c.GetAllItems().OfType<MPPInput>().Where(i => i.StringCombinerBox != null), i => ((MPPInput)i).StringCombinerBox,
            i => ((MPPInput)i).StringCombinerBoxHandle, (i, handle) => ((MPPInput)i).StringCombinerBoxHandle = handle);

        public static void PlaceTransformers(Document doc)
        {
            Place(doc, Transformers);
        }

        public static void PlaceLVCabinets(Document doc)
        {
            Place(doc, LVCabinets);
        }

        public static void PlaceInverters(Document doc)
        {
            Place(doc, Inverters);
        }

        public static void PlaceStringCombinerBoxes(Document doc)
        {
            Place(doc, StringCombinerBoxes);
        }

        public static void PlaceYConnectors(Document doc)
        {
            Place(doc, YConnectors);
        }

        /// <summary>
        /// One device after another until all are placed or the user gives no point; the
        /// configuration keeps those placed.
        /// </summary>
        private static void Place(Document doc, DeviceKind kind)
        {
            var db = doc.Database;
            var config = SystemConfig.Load(db);
            var unplaced = kind.Items(config).Where(i => string.IsNullOrEmpty(kind.GetHandle(i))).ToList();
            if (unplaced.Count == 0)
            {
                Logger.Error(ErrorMessages.AllDevicesAlreadyPlaced(kind.Name));
                return;
            }

            foreach (var item in unplaced)
            {
                var point = doc.Editor.GetPoint(new PromptPointOptions("\nPlace " + item.DisplayName + ": ") { AllowNone = true });
                if (point.Status != PromptStatus.OK)
                {
                    break;
                }

                using (var tr = db.TransactionManager.StartTransaction())
                {
                    kind.Insert(item, point.Value, db, tr);
                    config.Save(db, tr);
                    tr.Commit();
                }
            }
        }

        internal class DeviceKind
        {
            private readonly Func<BaseConfigItem, Device> _device;
            private readonly Action<BaseConfigItem, string> _setHandle;

            public DeviceKind(string name, string blockName, Func<SystemConfig, IEnumerable<BaseConfigItem>> items, Func<BaseConfigItem, Device> device,
                Func<BaseConfigItem, string> getHandle = null, Action<BaseConfigItem, string> setHandle = null)
            {
                Name = name;
                BlockName = blockName;
                Items = items;
                _device = device;
                GetHandle = getHandle ?? (i => i.PlacedHandle);
                _setHandle = setHandle ?? ((i, handle) => i.PlacedHandle = handle);
            }

            /// <summary>
            /// The plural the messages name the kind by.
            /// </summary>
            public string Name { get; }

            public string BlockName { get; }

            public Func<SystemConfig, IEnumerable<BaseConfigItem>> Items { get; }

            public Func<BaseConfigItem, string> GetHandle { get; }

            /// <summary>
            /// The device's width and depth in drawing units.
            /// </summary>
            public (double Width, double Depth) GetSize(BaseConfigItem item)
            {
                var device = _device(item);
                double Size(double mm) => VSUnitsconverter.ConvertMMUnrounded(mm > 0 ? mm : 1000, DrawingUnitsManager.CurrentUnits);
                return (Size(device?.Width ?? 0), Size(device?.Depth ?? 0));
            }

            /// <summary>
            /// Puts the item's device block with its centre on the point.
            /// </summary>
            public void Insert(BaseConfigItem item, Point3d point, Database db, Transaction tr)
            {
                var blocks = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForWrite);
                if (!blocks.Has(BlockName))
                {
                    var block = new BlockTableRecord { Name = BlockName };
                    blocks.Add(block);
                    tr.AddNewlyCreatedDBObject(block, true);
                    var square = EntityConstructor.CreatePolylineRectangle(new Point3d(), 1, 1, AcadColors.ByLayer);
                    square.Layer = "0";
                    block.AppendEntity(square);
                    tr.AddNewlyCreatedDBObject(square, true);
                }

                var (width, depth) = GetSize(item);
                var reference = new BlockReference(point, blocks[BlockName]) { ScaleFactors = new Scale3d(width, depth, 1) };
                reference.SetDatabaseDefaults(db);
                reference.LayerId = LayersInformation.Instance.ElectricalDevices.Create(db, tr);
                var id = reference.AddToDatabase(db, tr);
                id.AddValues(new List<AcadAttribute>
                {
                    new AcadAttribute(AttributeNames.SolarEntityType, SolarEntityType.ElectricalDevice.CurrentName),
                    new AcadAttribute(AttributeNames.OwnerId, item.Id),
                }, tr);
                _setHandle(item, reference.Handle.ToString());
            }
        }
    }
}
