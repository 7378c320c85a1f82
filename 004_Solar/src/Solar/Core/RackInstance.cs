using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Newtonsoft.Json;
using Solar.Standalone;
using Solar.Standalone.Utilities;
using SolarRooftop.Builders;

namespace Solar.Core
{
    /// <summary>
    /// A rack standing in the drawing: a reference to a block of its own, which holds the rack's
    /// outline and a module block at each of its module places that is not omitted. The reference
    /// keeps the catalogue rack and module it was built from, the tilt of its modules, the
    /// boundary it belongs to and its omitted modules. In the block the rack's centre in plan is at
    /// the origin, X runs along the rack and Y up its slope.
    /// </summary>
    public class RackInstance
    {
        private const string BlockPrefix = "Syrarel_Rack_";

        private RackInstance(ObjectId objectId, string instanceId, Rack rack, double pitch, string boundaryId, List<RackModule> omitted, string label, string number)
        {
            ObjectId = objectId;
            InstanceId = instanceId;
            Rack = rack;
            Pitch = pitch;
            SolarBoundaryOwnerId = boundaryId;
            OmittedModules = omitted;
            Label = label;
            Number = number;
        }

        public ObjectId ObjectId { get; }

        public string InstanceId { get; }

        /// <summary>
        /// The rack it was built from, read in drawing units, with its module.
        /// </summary>
        public Rack Rack { get; }

        /// <summary>
        /// Degrees the modules are tilted by.
        /// </summary>
        public double Pitch { get; }

        public string SolarBoundaryOwnerId { get; }

        public List<RackModule> OmittedModules { get; private set; }

        /// <summary>
        /// The text of the rack's label: what the label tag composer wrote, else the rack's text.
        /// </summary>
        public string Label { get; private set; }

        /// <summary>
        /// The number the numbering gave the rack, null before.
        /// </summary>
        public string Number { get; }

        /// <summary>
        /// The module places that hold a module.
        /// </summary>
        public List<RackModule> Modules
        {
            get
            {
                var omitted = OmittedModules.Select(m => m.UniqueKey()).ToList();
                var rows = Rack.ModuleVerticalCount * (Rack.IsEastWest ? 2 : 1);
                return Enumerable.Range(0, rows)
                    .SelectMany(row => Enumerable.Range(0, Rack.ModuleHorizontalCount).Select(column => new RackModule { RackInstanceId = InstanceId, Row = row, Column = column }))
                    .Where(m => !omitted.Contains(m.UniqueKey()))
                    .ToList();
            }
        }

        /// <summary>
        /// Puts a new instance of the rack, with all its modules, into model space: the block's
        /// origin goes where the transform takes it. The instance goes on the rack's outline layer,
        /// under a new instance id unless one is given.
        /// </summary>
        public static RackInstance Create(Rack rack, double pitch, Matrix3d transform, string boundaryId, Database db, Transaction tr, string instanceId = null)
        {
            instanceId ??= GuidTool.GenGuid();
            var layerId = new LayerInfoItem(rack.GetOutlineLayerName(), rack.ColorBase).Create(db, tr);
            var blockTable = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForWrite);
            var block = new BlockTableRecord { Name = BlockPrefix + instanceId };
            var blockId = blockTable.Add(block);
            tr.AddNewlyCreatedDBObject(block, true);

            var reference = new BlockReference(new Point3d(), blockId);
            reference.SetDatabaseDefaults(db);
            reference.LayerId = layerId;
            reference.TransformBy(transform);
            var id = reference.AddToDatabase(db, tr);
            id.AddValues(new List<AcadAttribute>
            {
                new AcadAttribute(AttributeNames.SolarEntityType, SolarEntityType.SolarRack.CurrentName),
                new AcadAttribute(AttributeNames.InstanceId, instanceId),
                new AcadAttribute(AttributeNames.SolarRackId, rack.DatabaseId),
                new AcadAttribute(AttributeNames.SerializableInfo, JsonConvert.SerializeObject(new Data { Rack = rack, Module = rack.Module })),
                new AcadAttribute(AttributeNames.TiltAngle, pitch.ToString(CultureInfo.InvariantCulture)),
                new AcadAttribute(AttributeNames.SolarBoundaryOwnerId, boundaryId ?? string.Empty),
            }, tr);

            var instance = CreateFromEntity(id, tr);
            instance.Draw(db, tr);
            return instance;
        }

        /// <summary>
        /// Null when the entity is not a rack instance.
        /// </summary>
        public static RackInstance CreateFromEntity(ObjectId id, Transaction tr)
        {
            if (!(tr.GetObject(id, OpenMode.ForRead) is BlockReference) || AcadAttributesWorker.GetValue(id, AttributeNames.SolarEntityType, tr) != SolarEntityType.SolarRack)
            {
                return null;
            }

            var data = JsonConvert.DeserializeObject<Data>(AcadAttributesWorker.GetValue(id, AttributeNames.SerializableInfo, tr));
            data.Module.UnitsSettings = new UnitsSettings { UseMM = false };
            data.Rack.Module = data.Module;
            data.Rack.UnitsSettings.UseMM = false;
            var instanceId = AcadAttributesWorker.GetValue(id, AttributeNames.InstanceId, tr);
            var omitted = JsonConvert.DeserializeObject<List<RackModule>>(AcadAttributesWorker.GetValue(id, AttributeNames.RackOmittedModules, tr) ?? "[]");
            omitted.ForEach(m => m.RackInstanceId = instanceId);
            return new RackInstance(id, instanceId, data.Rack,
                double.Parse(AcadAttributesWorker.GetValue(id, AttributeNames.TiltAngle, tr), CultureInfo.InvariantCulture),
                AcadAttributesWorker.GetValue(id, AttributeNames.SolarBoundaryOwnerId, tr), omitted,
                AcadAttributesWorker.GetValue(id, RackBlockAttributeNames.Text, tr) ?? data.Rack.TextParameter,
                AcadAttributesWorker.GetValue(id, AttributeNames.Index, tr));
        }

        /// <summary>
        /// The rack instances of model space; with onlyVisible, those on layers that are off or
        /// frozen are left out.
        /// </summary>
        public static List<RackInstance> GetFromDrawing(Database db, Transaction tr, bool onlyVisible)
        {
            return EntitySelector.GetSolarEntitiesByType<BlockReference>(SolarEntityType.SolarRack, db, tr)
                .Where(r => !onlyVisible || r.IsVisible(tr))
                .Select(r => CreateFromEntity(r.ObjectId, tr))
                .ToList();
        }

        /// <summary>
        /// The omitted modules replace the ones before; the rack is drawn again without them, so
        /// an empty list gives the rack back whole.
        /// </summary>
        public void SetOmitModules(List<RackModule> modules, Database db, Transaction tr)
        {
            OmittedModules = modules.Select(m => new RackModule { RackInstanceId = InstanceId, Row = m.Row, Column = m.Column }).ToList();
            AcadAttributesWorker.AddValue(ObjectId, new AcadAttribute(AttributeNames.RackOmittedModules, JsonConvert.SerializeObject(OmittedModules)), tr);
            Draw(db, tr);
        }

        /// <summary>
        /// The label shows the text from now on.
        /// </summary>
        public void SetLabel(string text, Database db, Transaction tr)
        {
            Label = text;
            AcadAttributesWorker.AddValue(ObjectId, new AcadAttribute(RackBlockAttributeNames.Text, text), tr);
            Draw(db, tr);
        }

        /// <summary>
        /// The centre of the module of a place, in the drawing.
        /// </summary>
        public Point3d GetModuleCenter(RackModule place, Transaction tr)
        {
            var reference = (BlockReference)tr.GetObject(ObjectId, OpenMode.ForRead);
            var depth = Rack.DepthProjectionHorz * (Rack.IsEastWest ? 2 : 1);
            return new Point3d(Rack.ModuleLength / 2, 0, 0).TransformBy(GetModuleTransform(place, depth)).TransformBy(reference.BlockTransform);
        }

        /// <summary>
        /// The module reference of a place in the instance's block, null when it is omitted.
        /// </summary>
        public ObjectId GetModuleId(RackModule place, Transaction tr)
        {
            var reference = (BlockReference)tr.GetObject(ObjectId, OpenMode.ForRead);
            var index = place.Row.ToString(CultureInfo.InvariantCulture) + "," + place.Column.ToString(CultureInfo.InvariantCulture);
            return ((BlockTableRecord)tr.GetObject(reference.BlockTableRecord, OpenMode.ForRead)).Cast<ObjectId>()
                .FirstOrDefault(id => AcadAttributesWorker.GetValue(id, AttributeNames.Index, tr) == index);
        }

        /// <summary>
        /// Takes the instance and its block out of the drawing.
        /// </summary>
        public void Erase(Transaction tr)
        {
            var reference = (BlockReference)tr.GetObject(ObjectId, OpenMode.ForWrite);
            var block = (BlockTableRecord)tr.GetObject(reference.BlockTableRecord, OpenMode.ForWrite);
            foreach (ObjectId id in block)
            {
                tr.GetObject(id, OpenMode.ForWrite).Erase();
            }

            reference.Erase();
            block.Erase();
        }

        /// <summary>
        /// Fills the instance's block anew: the outline of the rack in plan at its foot, its label
        /// in the middle, and each module on the tilted face, marked with the place it holds.
        /// </summary>
        private void Draw(Database db, Transaction tr)
        {
            var reference = (BlockReference)tr.GetObject(ObjectId, OpenMode.ForRead);
            var block = (BlockTableRecord)tr.GetObject(reference.BlockTableRecord, OpenMode.ForWrite);
            foreach (ObjectId id in block)
            {
                tr.GetObject(id, OpenMode.ForWrite).Erase();
            }

            var depth = Rack.DepthProjectionHorz * (Rack.IsEastWest ? 2 : 1);
            var outline = EntityConstructor.CreatePolylineRectangle(new Point3d(), Rack.Length, depth, AcadColors.ByLayer);
            outline.Layer = "0";
            block.AppendEntity(outline);
            tr.AddNewlyCreatedDBObject(outline, true);
            if (!string.IsNullOrEmpty(Label))
            {
                var label = new DBText { TextString = Label, Height = VSUnitsconverter.ConvertMMRounded(400, DrawingUnitsManager.CurrentUnits), Color = AcadColors.ByLayer };
                label.Layer = "0";
                block.AppendEntity(label);
                tr.AddNewlyCreatedDBObject(label, true);
            }

            var moduleBlock = RegenerateModuleBlocks.GetOrCreateBlock(Rack.Module, false, false, db, tr);
            foreach (var place in Modules)
            {
                var module = new BlockReference(new Point3d(), moduleBlock) { Color = AcadColors.ByLayer };
                module.Layer = "0";
                module.TransformBy(GetModuleTransform(place, depth));
                var id = block.AppendEntity(module);
                tr.AddNewlyCreatedDBObject(module, true);
                id.AddValues(new List<AcadAttribute>
                {
                    new AcadAttribute(AttributeNames.RackInstanceOwnerId, InstanceId),
                    new AcadAttribute(AttributeNames.Index, place.Row.ToString(CultureInfo.InvariantCulture) + "," + place.Column.ToString(CultureInfo.InvariantCulture)),
                }, tr);
            }
        }

        /// <summary>
        /// A module block has its left end on the origin and its long side along X. The place is
        /// counted up the face from its front edge; an east-west rack's back face runs from the
        /// back edge up to the ridge in the middle.
        /// </summary>
        private Matrix3d GetModuleTransform(RackModule place, double depth)
        {
            var landscape = Rack.ModuleOrient == ModuleOrientation.Landscape;
            var along = landscape ? Rack.ModuleLength : Rack.ModuleWidth;
            var across = landscape ? Rack.ModuleWidth : Rack.ModuleLength;
            var back = place.Row >= Rack.ModuleVerticalCount;
            var row = back ? place.Row - Rack.ModuleVerticalCount : place.Row;
            var tilt = Pitch * Math.PI / 180;

            var x = -Rack.Length / 2 + Rack.HorizontalOffsetModules + place.Column * (along + Rack.ModuleBetweenDistanceHorz) + along / 2;
            var up = Rack.VerticalOffsetModules + row * (across + Rack.ModuleBetweenDistanceVert) + across / 2;
            var y = (back ? 1 : -1) * (depth / 2 - up * Math.Cos(tilt));
            var z = Rack.HeightBottomSide + up * Math.Sin(tilt);

            var centred = Matrix3d.Displacement(new Vector3d(-Rack.ModuleLength / 2, 0, 0));
            if (!landscape)
            {
                centred = Matrix3d.Rotation(Math.PI / 2, new Vector3d(0, 0, 1), new Point3d()) * centred;
            }

            return Matrix3d.Displacement(new Vector3d(x, y, z)) * Matrix3d.Rotation(back ? -tilt : tilt, Vector3d.XAxis, new Point3d()) * centred;
        }

        /// <summary>
        /// What an instance keeps of the catalogue, in millimetres.
        /// </summary>
        private class Data
        {
            public Rack Rack { get; set; }

            public Module Module { get; set; }
        }
    }
}
