using Newtonsoft.Json;
using NetTopologySuite.Geometries;

namespace GroundGrading.JSON
{
    /// <summary>
    /// One pile: length, embedment depth range and top position.
    /// </summary>
    public class PileData
    {
        /// <summary>
        /// Newtonsoft passes 0.0 for missing constructor arguments.
        /// </summary>
        [JsonConstructor]
        public PileData(double totalLength, double minUndergroundDistance, double maxUndergroundDistance,
            double topPosX, double topPosY, double topPosZ)
        {
            TotalLength = totalLength;
            // Zero is treated as unset, so the defaults 1 and 3 are kept; a real zero depth cannot
            // be stored through this constructor.
            if (minUndergroundDistance != 0.0) MinUndergroundDistance = minUndergroundDistance;
            if (maxUndergroundDistance != 0.0) MaxUndergroundDistance = maxUndergroundDistance;
            TopPosX = topPosX;
            TopPosY = topPosY;
            TopPosZ = topPosZ;
        }

        /// <summary>
        /// Copies the coordinate's X, Y and Z into the three separate position fields.
        /// </summary>
        public PileData(double totalLength, double minUndergroundDistance, double maxUndergroundDistance, CoordinateZ topPos)
            : this(totalLength, minUndergroundDistance, maxUndergroundDistance, topPos.X, topPos.Y, topPos.Z)
        {

        }

        [JsonProperty("total_length")]
        public double TotalLength { get; set; } = 6;

        [JsonProperty("min_underground_dist")]
        public double MinUndergroundDistance { get; set; } = 1;

        [JsonProperty("max_underground_dist")]
        public double MaxUndergroundDistance { get; set; } = 3;

        [JsonProperty("top_pos_X")]
        public double TopPosX { get; set; }

        [JsonProperty("top_pos_Y")]
        public double TopPosY { get; set; }

        [JsonProperty("top_pos_Z")]
        public double TopPosZ { get; set; }
    }
}
