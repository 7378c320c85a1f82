namespace Geo.Geometry
{
    /// <summary>
    /// Passed to QuadTree to steer how far space is split into quarters.
    /// </summary>
    public struct Heuristic
    {
        /// <summary>
        /// maxdepth is the total max depth of the full QuadTree structure
        /// </summary>
        public int maxdepth;
        /// <summary>
        /// minerror is a minimum distance used when subdividing during construction
        ///    if the dimensions of the bounding box are smaller than this value
        ///      subdividing will stop
        /// </summary>
        public int minerror;
        /// <summary>
        /// tartricnt is a number used to guess when subdividing a QuadTree
        ///  is required (how many objects do you roughly want per partition)
        /// </summary>
        public int tartricnt;
        /// <summary>
        /// mintricnt is a number used if splitting causes a resulting node to
        ///   have less than this number of object contained within it
        ///   remove the subpartitioner
        /// </summary>
        public int mintricnt;
    }
}
