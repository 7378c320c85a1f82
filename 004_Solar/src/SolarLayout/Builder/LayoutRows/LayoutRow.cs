using System.Collections.Generic;
using NetTopologySuite.Geometries;
using Solar.Core;
using Solar.Standalone.Geometry;

namespace SolarLayout.Builder.LayoutRows
{
    /// <summary>
    /// One row of racks in the frame of a boundary's compass: the band of the rack's depth in
    /// plan from y up, filled from the left with as many whole racks as fit inside the area, the
    /// rack's gap between them.
    /// </summary>
    internal class LayoutRow : ILayoutRow
    {
        private readonly Rack _rack;
        private readonly Geometry _area;
        private readonly double _y;

        public LayoutRow(Rack rack, Geometry area, double y)
        {
            _rack = rack;
            _area = area;
            _y = y;
        }

        public List<RackInstanceInfo> Items { get; } = new List<RackInstanceInfo>();

        public void Build()
        {
            Items.Clear();
            var depth = _rack.DepthProjectionHorz * (_rack.IsEastWest ? 2 : 1);
            // Each rectangle spans the whole band inside the area, so a rack within it is inside.
            foreach (var free in new Rectangulator().GetRectangles(_area, _y, _y + depth))
            {
                var box = free.EnvelopeInternal;
                for (var left = box.MinX; left + _rack.Length <= box.MaxX + 1e-9; left += _rack.Length + _rack.RackBetweenDistance)
                {
                    Items.Add(new RackInstanceInfo { Rack = _rack, X = left + _rack.Length / 2, Y = _y + depth / 2 });
                }
            }
        }
    }
}
