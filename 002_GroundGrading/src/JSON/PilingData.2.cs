using Newtonsoft.Json;
using NetTopologySuite.Geometries;
using System.Collections.Generic;

namespace GroundGrading.JSON
{
    /// <summary>
    /// Pile settings on top of the surface triangles.
    /// </summary>
    public class PilingData : Topography
    {
        /// <summary>
        /// Default constructor for JSON deserialization
        /// </summary>
        public PilingData()
        {
            
        }

        public PilingData(IReadOnlyCollection<Triangle> surfaceTriangles)
            : base(surfaceTriangles)
        {
            // Only this constructor guarantees a non-null, empty pile list.
            Piles = new List<PileData>();
        }

        [JsonProperty("piles")]
        public List<PileData> Piles { get; set; }

        [JsonProperty("envelope_size")]
        public double EnvelopeSize { get; set; } = 1;

        /// <summary>
        /// Defaults to 2, unlike the ground-grading default of 1.
        /// </summary>
        [JsonProperty("grid_size")]
        public double GridSize { get; set; } = 2;
    }
}
