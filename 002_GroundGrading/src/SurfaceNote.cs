/*
 * Immutable pairing of a surface coordinate with its delta; the private setters are called only
 * from the constructor.
 */
using NetTopologySuite.Geometries;

namespace GroundGrading
{
	public class SurfaceNote
	{
		public SurfaceNote(CoordinateZ coordinate, double delta)
		{
			SetCoordinate(coordinate);
			SetDelta(delta);
		}

		private CoordinateZ coordinate;
		public CoordinateZ Coordinate
		{
			get => coordinate;
		}
		private void SetCoordinate(CoordinateZ value)
		{
			this.coordinate = value;
		}

		private double delta;
		public double Delta
		{
			get => delta;
		}
		private void SetDelta(double value)
		{
			this.delta = value;
		}
	}
}
