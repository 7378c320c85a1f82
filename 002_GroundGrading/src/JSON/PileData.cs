/*
 * Holds one pile's length, underground-distance limits and top position under snake_case JSON
 * names. Newtonsoft builds it through the six-argument constructor, and the CoordinateZ overload
 * unpacks X, Y and Z into that same path. The distance defaults of 1 and 3 live in the fields and
 * survive only when the constructor receives zero for them.
 */
using Newtonsoft.Json;
using NetTopologySuite.Geometries;

namespace GroundGrading.JSON
{
	public class PileData
	{
		public PileData(double totalLength, double minUndergroundDistance, double maxUndergroundDistance, CoordinateZ topPos)
			: this(totalLength, minUndergroundDistance, maxUndergroundDistance, topPos.X, topPos.Y, topPos.Z)
		{
		}

		/// <summary>
		/// A zero min or max underground distance keeps the defaults of 1 and 3. For example,
		/// passing 0 and 2.5 gives min 1 and max 2.5. Newtonsoft passes 0.0 for missing
		/// constructor arguments.
		/// </summary>
		[JsonConstructor]
		public PileData(double totalLength, double minUndergroundDistance, double maxUndergroundDistance,
			double topPosX, double topPosY, double topPosZ)
		{
			// Unlike the distances, total length is always assigned, so a zero argument replaces
			// the 6.0 field default with 0.
			TotalLength = totalLength;

			if (minUndergroundDistance != 0)
			{
				MinUndergroundDistance = minUndergroundDistance;
			}

			if (maxUndergroundDistance != 0)
			{
				MaxUndergroundDistance = maxUndergroundDistance;
			}

			// Top coordinates have no default and are copied as given, zero included.
			TopPosX = topPosX;
			TopPosY = topPosY;
			TopPosZ = topPosZ;
		}

		private double totalLength = 6.0d;
		[JsonProperty("total_length")]
		public double TotalLength
		{
			get => totalLength;
			set => totalLength = value;
		}

		/// <summary>
		/// Kept unless the constructor gets a non-zero minimum; the public setter can still store
		/// zero afterwards.
		/// </summary>
		private double minUndergroundDistance = 1d;
		[JsonProperty("min_underground_dist")]
		public double MinUndergroundDistance
		{
			get => minUndergroundDistance;
			set => minUndergroundDistance = value;
		}

		private double maxUndergroundDistance = 3d;
		[JsonProperty("max_underground_dist")]
		public double MaxUndergroundDistance
		{
			get => maxUndergroundDistance;
			set => maxUndergroundDistance = value;
		}

		private double topPosX;
		[JsonProperty("top_pos_X")]
		public double TopPosX
		{
			get => topPosX;
			set => topPosX = value;
		}

		private double topPosY;
		[JsonProperty("top_pos_Y")]
		public double TopPosY
		{
			get => topPosY;
			set => topPosY = value;
		}

		private double topPosZ;
		[JsonProperty("top_pos_Z")]
		public double TopPosZ
		{
			get => topPosZ;
			set => topPosZ = value;
		}
	}
}
