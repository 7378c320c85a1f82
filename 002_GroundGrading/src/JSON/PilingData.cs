/*
 * Adds a pile list, envelope size (default 1) and grid size (default 2) to the triangle mesh from
 * Topography for JSON exchange.
 */
using System.Collections.Generic;
using NetTopologySuite.Geometries;
using Newtonsoft.Json;

namespace GroundGrading.JSON
{
	public class PilingData : Topography
	{
		/// <summary>
		/// Default constructor for JSON deserialization
		/// </summary>
		public PilingData()
		{
		}

		public PilingData(IReadOnlyCollection<Triangle> surfaceTriangles) : base(surfaceTriangles)
		{
			// Only this constructor creates the list; the parameterless one leaves Piles null
			// until deserialization or a caller sets it.
			Piles = new List<PileData>();
		}

		private List<PileData> piles;
		[JsonProperty("piles")]
		public List<PileData> Piles
		{
			get => piles;
			set => piles = value;
		}

		private double envelopeSize = 1d;
		[JsonProperty("envelope_size")]
		public double EnvelopeSize
		{
			get => envelopeSize;
			set => envelopeSize = value;
		}

		private double gridSize = 2d;
		[JsonProperty("grid_size")]
		public double GridSize
		{
			get => gridSize;
			set => gridSize = value;
		}
	}
}
