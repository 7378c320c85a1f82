/*
 * Holds the surface-grading settings on top of the Topography surface. Calculate serializes an
 * instance with Newtonsoft when the request's type is SurfaceGrading, and each JsonProperty name
 * becomes a key in that JSON.
 */
using Newtonsoft.Json;
using NetTopologySuite.Geometries;
using System.Collections.Generic;

namespace GroundGrading.JSON
{
    public class GradingData : Topography
    {
        /// <summary>
        /// Default constructor needed by Newtonsoft
        /// </summary>
        public GradingData()
        {

        }

        public GradingData(IReadOnlyCollection<Triangle> surfaceTriangles)
            : base(surfaceTriangles)
        {

        }

        /// <summary>
        /// These initializers are the values used whenever a caller or the incoming JSON leaves a
        /// property unset. Newtonsoft builds the object through the parameterless constructor and
        /// assigns only the keys it finds.
        /// </summary>
        [JsonProperty("cut_fill_ratio")]
        public double CutFillRatio { get; set; } = 0.5;

        [JsonProperty("grid_size")]
        public double GridSize { get; set; } = 1;

        [JsonProperty("max_slope_N")]
        public double MaxSlopeN { get; set; } = 12;

        [JsonProperty("max_slope_S")]
        public double MaxSlopeS { get; set; } = 12;

        [JsonProperty("max_slope_E")]
        public double MaxSlopeE { get; set; } = 12;

        [JsonProperty("max_slope_W")]
        public double MaxSlopeW { get; set; } = 12;

        [JsonProperty("grading_area_buffer")]
        public double GradingBuffer { get; set; } = 10;
    }
}
