using System.Collections.Generic;

using NetTopologySuite.Geometries;

namespace Solar.Standalone.Extensions
{
    /// <summary>
    /// Orders by Y, then by X, so a sorted grid reads row by row from the lowest Y, each row from
    /// left to right.
    /// </summary>
    public class CoordinateComparer : IComparer<Coordinate>
    {
        public int Compare(Coordinate x, Coordinate y)
        {
            var result = x.Y.CompareTo(y.Y);
            return result != 0 ? result : x.X.CompareTo(y.X);
        }
    }
}
