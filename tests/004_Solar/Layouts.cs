using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Host;
using Solar.Core;
using Solar.Core.Constants;
using Solar.Standalone;
using Solar.Plugin;
using SolarLayout.Builder;
using AcadPolyline = Autodesk.AutoCAD.DatabaseServices.Polyline;

namespace Tests.Solar004
{
    /// <summary>
    /// Drawings with layouts, made as the build windows make them.
    /// </summary>
    internal static class Layouts
    {
        public static Module Module()
        {
            return new Module { Brand = "Sun", ModuleType = "S400", Width = 1000, Length = 2000, Thickness = 35, Power = 400, Impp = 11, Vmpp = 41 };
        }

        /// <summary>
        /// 10 portrait modules along, 2 up: 10380 long and 3568 deep in plan, 6000 row pitch.
        /// </summary>
        public static Rack Rack()
        {
            return new Rack
            {
                Name = "Table", Module = Module(), ModuleOrient = ModuleOrientation.Portrait, ModuleHorizontalCount = 10, ModuleVerticalCount = 2,
                ModuleBetweenDistance = 20, ModuleBetweenDistanceVert = 20, HorizontalOffsetModules = 100, VerticalOffsetModules = 50,
                Angle = 30, HeightBottomSide = 800, NumberOfPile = 4, PilesBetweenDistance = 3000, PilesTopDistance = 1000,
                RackBetweenDistance = 500, RowPitch = 6000,
            };
        }

        /// <summary>
        /// A closed rectangle from the corner, turned by angle degrees about it.
        /// </summary>
        public static ObjectId Boundary(Document doc, Point3d corner, double width, double height, double angle = 0)
        {
            var polyline = new AcadPolyline { Closed = true };
            polyline.SetPoints(new List<Point3d> { new Point3d(0, 0, 0), new Point3d(width, 0, 0), new Point3d(width, height, 0), new Point3d(0, height, 0) });
            polyline.TransformBy(Matrix3d.Displacement(corner.ToVector3d()) * Matrix3d.Rotation(angle * Math.PI / 180, new Vector3d(0, 0, 1), new Point3d()));
            return Drawing.Add(doc, polyline);
        }

        /// <summary>
        /// Links the boundary to a new compass turned by angle degrees.
        /// </summary>
        public static void LinkCompass(Document doc, ObjectId boundary, double angle)
        {
            var db = doc.Database;
            using var tr = db.TransactionManager.StartTransaction();
            var blocks = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForWrite);
            var block = blocks.Has(BlockNames.CompassClockwise) ? blocks[BlockNames.CompassClockwise] : blocks.Add(new BlockTableRecord { Name = BlockNames.CompassClockwise });
            var compass = new BlockReference(new Point3d(), block);
            compass.TransformBy(Matrix3d.Rotation(angle * Math.PI / 180, new Vector3d(0, 0, 1), new Point3d()));
            compass.AddToDatabase(db, tr);
            LayoutBoundary.FromPolyline(boundary, tr);
            AcadAttributesWorker.AddValue(boundary, new AcadAttribute(AttributeNames.CompassInstanceId, compass.UpdateInstanceId(tr)), tr);
            tr.Commit();
        }

        /// <summary>
        /// Two 30000 by 20000 boundaries filled with the rack, each with its compass, the second
        /// turned 30°; each holds 3 rows of 2 racks.
        /// </summary>
        public static Document Ground(out ObjectId straight, out ObjectId turned, string script = "", StringWriter output = null)
        {
            VSUnitsconverter.CurrentUnits = DrawingUnitsManager.Instance;
            var doc = Drawing.Open(script, output);
            straight = Boundary(doc, new Point3d(0, 0, 0), 30000, 20000);
            turned = Boundary(doc, new Point3d(60000, 0, 0), 30000, 20000, 30);
            LinkCompass(doc, straight, 0);
            LinkCompass(doc, turned, 30);
            new LayoutBuilder(doc).Build(Rack(), new[] { straight, turned });
            return doc;
        }

        /// <summary>
        /// A 20000 by 10000 boundary over a flat roof 6000 high, filled with modules tilted 10°,
        /// rows 500 apart: 7 rows of 10 facing south, or 8 rows of 5 east-west pairs.
        /// </summary>
        public static Document Roof(bool eastWest, out ObjectId boundary, string script = "", StringWriter output = null)
        {
            VSUnitsconverter.CurrentUnits = DrawingUnitsManager.Instance;
            var doc = Drawing.Open(script, output);
            var db = doc.Database;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var roof = EntityConstructor.CreateCubeSolid(new Point3d(10000, 5000, 3000), 22000, 12000, 6000, AcadColors.ByLayer);
                roof.LayerId = LayersInformation.Instance.RoofSurface.Create(db, tr);
                roof.AddToDatabase(db, tr);
                tr.Commit();
            }

            boundary = Boundary(doc, new Point3d(0, 0, 0), 20000, 10000);
            new SolarRooftop.Builders.RooftopBuilder(doc).Build(Module(), 10, 500, 0, new[] { boundary }, eastWest);
            return doc;
        }

        /// <summary>
        /// Two 10000 by 6000 boundaries on a wide flat roof, each with its compass, the second
        /// turned 30°; each holds 4 rows of 5 modules facing south.
        /// </summary>
        public static Document Roofs(out ObjectId straight, out ObjectId turned)
        {
            VSUnitsconverter.CurrentUnits = DrawingUnitsManager.Instance;
            var doc = Drawing.Open();
            var db = doc.Database;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var roof = EntityConstructor.CreateCubeSolid(new Point3d(30000, 10000, 3000), 100000, 60000, 6000, AcadColors.ByLayer);
                roof.LayerId = LayersInformation.Instance.RoofSurface.Create(db, tr);
                roof.AddToDatabase(db, tr);
                tr.Commit();
            }

            straight = Boundary(doc, new Point3d(0, 0, 0), 10000, 6000);
            turned = Boundary(doc, new Point3d(40000, 0, 0), 10000, 6000, 30);
            LinkCompass(doc, straight, 0);
            LinkCompass(doc, turned, 30);
            new SolarRooftop.Builders.RooftopBuilder(doc).Build(Module(), 10, 500, 0, new[] { straight, turned }, false);
            return doc;
        }

        /// <summary>
        /// The point in the frame of a compass turned by angle degrees.
        /// </summary>
        public static Point3d Along(Point3d point, double angle)
        {
            return point.TransformBy(Matrix3d.Rotation(-angle * Math.PI / 180, new Vector3d(0, 0, 1), new Point3d()));
        }

        /// <summary>
        /// Two inverters, each with a tracker of 10 modules a string and an input through a string
        /// combiner box of 3 and of 2 strings; the first inverter's strings are in group A.
        /// </summary>
        public static SystemConfig Strings()
        {
            var cabinet = new LVCabinetConfigItem();
            foreach (var strings in new[] { 3, 2 })
            {
                var input = new MPPInput { StringCombinerBox = new StringCombinerBox() };
                for (var i = 0; i < strings; i++)
                {
                    input.AddNewString(new StringConfigItem { GroupName = strings == 3 ? "A" : "" });
                }

                var tracker = new MPPTracker { ModuleCountPerString = 10 };
                tracker.AddNewInput(input);
                var inverter = new InverterConfigItem();
                inverter.AddNewTracker(tracker);
                cabinet.AddNewInverter(inverter, true);
            }

            var transformer = new TransformerConfigItem();
            transformer.AddNewLVCabinet(cabinet, true);
            var config = new SystemConfig();
            config.AddNewTransformer(transformer, true);
            return config;
        }

        /// <summary>
        /// Runs the script in the host on the drawing, and opens what the host saved.
        /// </summary>
        public static Database Run(Document doc, string script, StringWriter output = null)
        {
            var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            doc.Database.SaveAs(file);
            new Session(typeof(PluginStart).Assembly, new StringReader(script), output ?? new StringWriter()).Run(file);
            return Database.Open(file);
        }

        public static string Handle(Document doc, ObjectId id)
        {
            return Handle(doc.Database, id);
        }

        public static string Handle(Database db, ObjectId id)
        {
            using var tr = db.TransactionManager.StartTransaction();
            return tr.GetObject(id, OpenMode.ForRead).Handle.ToString();
        }

        /// <summary>
        /// The corners of a rack's outline in the drawing.
        /// </summary>
        public static List<Point3d> Outline(RackInstance rack, Transaction tr)
        {
            var reference = (BlockReference)tr.GetObject(rack.ObjectId, OpenMode.ForRead);
            var block = (BlockTableRecord)tr.GetObject(reference.BlockTableRecord, OpenMode.ForRead);
            var outline = block.Cast<ObjectId>().Select(id => tr.GetObject(id, OpenMode.ForRead)).OfType<AcadPolyline>().Single();
            return Enumerable.Range(0, outline.NumberOfVertices).Select(i => outline.GetPoint3dAt(i).TransformBy(reference.BlockTransform)).ToList();
        }
    }
}
