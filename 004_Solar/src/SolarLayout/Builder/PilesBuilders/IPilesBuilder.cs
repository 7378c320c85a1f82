using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Geo.Geometry;
using Solar.Core;
using System.Collections.Generic;

namespace SolarLayout.Builder.PilesBuilders
{
    /// <summary>
    /// The class implementing this interface will have the responsibilities to create the required amount of piles.
    /// Currently, there are two different classes using this: TalnotiaPilesBuilder and PilesBuilder
    /// </summary>
    public interface IPilesBuilder
    {
        /// <summary>
        /// Creates pile block references for one rack instance using the given transform; pile
        /// rotation is off by default.
        /// </summary>
        List<BlockReference> Build(RackInstance rackInst, Vertex rackPosition, Matrix3d transform, string boundaryId, bool use2d, bool rotatePiles=false);
        /// <summary>
        /// Prepares pile block definitions for the given racks before Build is called.
        /// </summary>
        void CreateBlocks(List<Rack> racks, bool use2d);
    }
}
