/*
 * Turns a MATLAB result dictionary into a flat list of surface points, each holding X, Y, Z and
 * delta. X and Y come from the first of three known key pairs whose keys are both present, delta
 * is required, and Z is read directly or derived from a reference plane and delta. The constructor
 * copies the lazy sequence into an array, so missing keys or bad casts throw during construction.
 */
using System.Collections.Generic;
using System.Linq;
using NetTopologySuite.Geometries;
using Prirador.Utilities.Guards;

namespace GroundGrading
{
	internal struct SurfaceKeys
	{
		public string XKey;
		public string YKey;

		public SurfaceKeys(string xKey, string yKey)
		{
			XKey = xKey;
			YKey = yKey;
		}

		/// <summary>
		/// These tuple conversions let possibleXYKeys be written as tuple literals.
		/// </summary>
		public static implicit operator (string xKey, string yKey)(SurfaceKeys value)
		{
			return (value.XKey, value.YKey);
		}

		public static implicit operator SurfaceKeys((string xKey, string yKey) value)
		{
			return new SurfaceKeys(value.xKey, value.yKey);
		}
	}

	public class Surface
	{
		private readonly IReadOnlyCollection<SurfaceNote> surfacePoints;

		public Surface(IReadOnlyDictionary<string, object> calculationResult)
		{
			this.surfacePoints = CalculationResultToNotes(calculationResult).ToArray();
		}

		/// <summary>
		/// Returns coordinates and delta, where Z is based on Delta
		/// 
		/// If matlab function returns inconsistent array length, exception will be thrown
		/// </summary>
		private static IEnumerable<SurfaceNote> CalculationResultToNotes(IReadOnlyDictionary<string, object> calculationResult)
		{
			ExtractXYArrays(calculationResult, out var xs, out var ys);

			var ds = ExtractDeltaArray(calculationResult);

			var zs = ExtractZArray(calculationResult, ds);

			ArrayGuard.HaveSameLength(new[] { xs, ys, ds, zs });

			// Bounds come from xs alone and points are emitted row by row, so a 2×3 grid yields
			// (0,0), (0,1), (0,2), (1,0) and so on.
			for (var i = 0; i < xs.GetLength(0); i++)
			{
				for (var j = 0; j < xs.GetLength(1); j++)
				{
					yield return new SurfaceNote(
						new CoordinateZ(xs[i, j], ys[i, j], zs[i, j]),
						ds[i, j]
					);
				}
			}
		}

		/// <summary>
		/// Searched in this order; a result with cloudPoints_X but no cloudPoints_Y falls through
		/// to the Xspacer pair.
		/// </summary>
		private static readonly SurfaceKeys[] possibleXYKeys = new SurfaceKeys[]
		{
			("cloudPoints_X", "cloudPoints_Y"),
			("Xspacer", "Yspacer"),
			("gridCoordinatsX", "gridCoordinatsY"),
		};
		private static double[,] ExtractDeltaArray(IReadOnlyDictionary<string, object> calculationResult)
		{
			if (!calculationResult.ContainsKey("delta"))
			{
				throw CreateKeyNotFoundException("delta");
			}

			return (double[,])calculationResult["delta"];
		}

		private static void ExtractXYArrays(IReadOnlyDictionary<string, object> calculationResult, out double[,] xs, out double[,] ys)
		{
			foreach (var xyPair in possibleXYKeys)
			{
				if (TryGetXYPair(calculationResult, xyPair, out xs, out ys))
				{
					return;
				}
			}

			throw CreateKeyNotFoundException("required X Y array");
		}

		private static bool TryGetXYPair(IReadOnlyDictionary<string, object> calculationResult, SurfaceKeys xyPair, out double[,] xs, out double[,] ys)
		{
			if (calculationResult.ContainsKey(xyPair.XKey) && calculationResult.ContainsKey(xyPair.YKey))
			{
				xs = (double[,])calculationResult[xyPair.XKey];
				ys = (double[,])calculationResult[xyPair.YKey];

				return true;
			}

			// Null outputs on failure let the caller's loop move on to the next pair.
			xs = default;
			ys = default;

			return false;
		}

		private static double[,] ExtractZArray(IReadOnlyDictionary<string, object> calculationResult, double[,] deltas)
		{
			// newMeshGradient wins when both Z sources exist.
			if (calculationResult.ContainsKey("newMeshGradient"))
			{
				return (double[,])calculationResult["newMeshGradient"];
			}

			if (calculationResult.ContainsKey("referencePlaneMesh"))
			{
				// Z becomes delta minus the reference value, so delta 0.5 and reference 2 give
				// -1.5.
				return SubtractMatrices((double[,])calculationResult["referencePlaneMesh"], deltas);
			}

			throw CreateKeyNotFoundException("Z");
		}

		/// <summary>
		/// Subtract matrix1 from matrix2, elementwise
		/// </summary>
		private static double[,] SubtractMatrices(double[,] matrix1, double[,] matrix2)
		{
			// The result takes matrix1's shape, so a smaller matrix2 throws
			// IndexOutOfRangeException here, before the length guard runs.
			var ans = new double[matrix1.GetLength(0), matrix1.GetLength(1)];

			for (int i = 0; i < matrix1.GetLength(0); i++)
			{
				for (int j = 0; j < matrix1.GetLength(1); j++)
				{
					var d2 = matrix2[i, j];
					var d1 = matrix1[i, j];

					ans[i, j] = d2 - d1;
				}
			}

			return ans;
		}

		public IReadOnlyCollection<SurfaceNote> SurfacePoints
		{
			get => surfacePoints;
		}

		private static KeyNotFoundException CreateKeyNotFoundException(string keyMissing)
		{
			return new KeyNotFoundException($"MatLab Function result did not contain {keyMissing}");
		}
	}
}
