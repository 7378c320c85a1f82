using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Geo.Geometry;
using Solar.Core;
using Solar.Standalone;

namespace SolarLayout.Builder.PilesBuilders
{
    /// <summary>
    /// The piles of ground racks. A rack's piles stand in a row along it, NumberOfPile of them
    /// PilesBetweenDistance apart and centred on it, PilesTopDistance in from its upper edge; a
    /// double pile rack has a second row PilesMiddleDistance lower down. A pile is a 100 mm square
    /// in 2D, and in 3D a post from DepthParameter below the ground up to the rack's lower edge.
    /// </summary>
    public class PilesBuilder : IPilesBuilder
    {
        private const double PileSize = 100;

        private readonly Database _db;
        private readonly Transaction _tr;

        public PilesBuilder(Database db, Transaction tr)
        {
            _db = db;
            _tr = tr;
        }

        public void CreateBlocks(List<Rack> racks, bool use2d)
        {
            var blockTable = (BlockTable)_tr.GetObject(_db.BlockTableId, OpenMode.ForWrite);
            var size = VSUnitsconverter.ConvertMMUnrounded(PileSize, DrawingUnitsManager.CurrentUnits);
            foreach (var rack in racks)
            {
                var name = GetBlockName(rack, use2d);
                if (blockTable.Has(name))
                {
                    continue;
                }

                var block = new BlockTableRecord { Name = name };
                blockTable.Add(block);
                _tr.AddNewlyCreatedDBObject(block, true);
                var pile = use2d
                    ? EntityConstructor.CreatePolylineRectangle(new Point3d(), size, size, AcadColors.ByLayer)
                    : EntityConstructor.CreateCubeSolid(new Point3d(0, 0, (rack.HeightBottomSide - rack.DepthParameter) / 2), size, size, rack.HeightBottomSide + rack.DepthParameter, AcadColors.ByLayer);
                pile.Layer = "0";
                block.AppendEntity(pile);
                _tr.AddNewlyCreatedDBObject(pile, true);
            }
        }

        /// <summary>
        /// The piles go into model space on the piles layer, each marked with the boundary and
        /// the rack instance it belongs to. They stand where the rack's transform takes their
        /// places; with rotatePiles they are also turned with the rack, else they stand upright.
        /// </summary>
        public List<BlockReference> Build(RackInstance rackInst, Vertex rackPosition, Matrix3d transform, string boundaryId, bool use2d, bool rotatePiles = false)
        {
            var rack = rackInst.Rack;
            var blockTable = (BlockTable)_tr.GetObject(_db.BlockTableId, OpenMode.ForRead);
            var block = blockTable[GetBlockName(rack, use2d)];
            var layerId = LayersInformation.Instance.SolarPiles.Create(_db, _tr);
            var depth = rack.DepthProjectionHorz * (rack.IsEastWest ? 2 : 1);
            var rows = new List<double> { depth / 2 - rack.PilesTopDistance };
            if (rack.PileType == PileType.Double)
            {
                rows.Add(rows[0] - rack.PilesMiddleDistance);
            }

            var piles = new List<BlockReference>();
            foreach (var y in rows)
            {
                for (var i = 0; i < rack.NumberOfPile; i++)
                {
                    var place = new Point3d(-rack.Length / 2 + rack.PilesDistanceToEdges + i * rack.PilesBetweenDistance, y, 0);
                    var pile = new BlockReference(new Point3d(), block);
                    pile.SetDatabaseDefaults(_db);
                    pile.LayerId = layerId;
                    pile.TransformBy(rotatePiles ? transform * Matrix3d.Displacement(place.ToVector3d()) : Matrix3d.Displacement(place.TransformBy(transform).ToVector3d()));
                    var id = pile.AddToDatabase(_db, _tr);
                    id.AddValues(new List<AcadAttribute>
                    {
                        new AcadAttribute(AttributeNames.SolarEntityType, SolarEntityType.SolarPile.CurrentName),
                        new AcadAttribute(AttributeNames.SolarBoundaryOwnerId, boundaryId),
                        new AcadAttribute(AttributeNames.RackInstanceOwnerId, rackInst.InstanceId),
                    }, _tr);
                    piles.Add(pile);
                }
            }

            return piles;
        }

        private static string GetBlockName(Rack rack, bool use2d)
        {
            return use2d ? "Syrarel_Pile" : BlockRefNames.GetValidBlockName("Syrarel_Pile_" + rack.Name);
        }
    }
}
