// Stand-in for the MATLAB runtime wrapper that runs the compiled grading programs. Neither the
// programs nor the runtime can be had here, so this class does not rebuild the grading algorithm:
// it reads the input file the caller wrote and fits the simplest surface to it, a least-squares
// plane through the mesh, sampled on a grid at grid_size.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace MatlabWrapper
{
    public class MCRWrapper
    {
        private readonly string programPath;

        public MCRWrapper(string programPath)
        {
            this.programPath = programPath;
        }

        /// <summary>
        /// The stand-in is its own runtime, so there is nothing to look for.
        /// </summary>
        public void Check()
        {
        }

        /// <summary>
        /// Returns the result (grid X and Y, delta and the graded heights) and the summary (fill
        /// and cut volumes and the graded area), each a dictionary of double[,].
        /// </summary>
        public object[] Evaluate(int nargout, string functionsFolder, string inputJsonPath)
        {
            var input = JObject.Parse(File.ReadAllText(inputJsonPath));
            var mesh = ((JArray)input["mesh"] ?? new JArray())
                .Select(p => new[] { (double)p[0], (double)p[1], (double)p[2] })
                .ToArray();
            var gridSize = (double?)input["grid_size"] ?? 1.0;

            var result = new Dictionary<string, object>();
            var summary = new Dictionary<string, object>();
            var rows = 0;
            var columns = 0;
            if (mesh.Length > 0)
            {
                columns = (int)Math.Floor((mesh.Max(p => p[0]) - mesh.Min(p => p[0])) / gridSize) + 1;
                rows = (int)Math.Floor((mesh.Max(p => p[1]) - mesh.Min(p => p[1])) / gridSize) + 1;
            }

            var xs = new double[rows, columns];
            var ys = new double[rows, columns];
            var delta = new double[rows, columns];
            var graded = new double[rows, columns];
            var plane = FitPlane(mesh);
            double fill = 0, cut = 0;
            for (var i = 0; i < rows; i++)
            {
                for (var j = 0; j < columns; j++)
                {
                    xs[i, j] = mesh.Min(p => p[0]) + j * gridSize;
                    ys[i, j] = mesh.Min(p => p[1]) + i * gridSize;
                    graded[i, j] = plane[0] + plane[1] * xs[i, j] + plane[2] * ys[i, j];
                    delta[i, j] = graded[i, j] - GroundHeight(mesh, xs[i, j], ys[i, j]);
                    fill += Math.Max(delta[i, j], 0) * gridSize * gridSize;
                    cut += Math.Max(-delta[i, j], 0) * gridSize * gridSize;
                }
            }

            result["gridCoordinatsX"] = xs;
            result["gridCoordinatsY"] = ys;
            result["delta"] = delta;
            result["newMeshGradient"] = graded;
            summary["Fill_Vol"] = new[,] { { fill } };
            summary["Cut_Vol"] = new[,] { { cut } };
            summary["Estimated_Area"] = new[,] { { rows * columns * gridSize * gridSize } };

            return new object[] { result, summary }.Take(nargout).ToArray();
        }

        /// <summary>
        /// Inverse-distance weighting of the mesh heights; a mesh point itself keeps its height.
        /// </summary>
        private static double GroundHeight(double[][] mesh, double x, double y)
        {
            double weights = 0, sum = 0;
            foreach (var p in mesh)
            {
                var distanceSq = (p[0] - x) * (p[0] - x) + (p[1] - y) * (p[1] - y);
                if (distanceSq < 1e-12)
                {
                    return p[2];
                }

                weights += 1 / distanceSq;
                sum += p[2] / distanceSq;
            }

            return sum / weights;
        }

        /// <summary>
        /// z = a + b x + c y by least squares; the mean height when the points are all in a line.
        /// </summary>
        private static double[] FitPlane(double[][] mesh)
        {
            if (mesh.Length == 0)
            {
                return new double[3];
            }

            // Centred sums keep the normal equations well conditioned.
            double mx = mesh.Average(p => p[0]), my = mesh.Average(p => p[1]), mz = mesh.Average(p => p[2]);
            double sxx = 0, sxy = 0, syy = 0, sxz = 0, syz = 0;
            foreach (var p in mesh)
            {
                double dx = p[0] - mx, dy = p[1] - my, dz = p[2] - mz;
                sxx += dx * dx;
                sxy += dx * dy;
                syy += dy * dy;
                sxz += dx * dz;
                syz += dy * dz;
            }

            var det = sxx * syy - sxy * sxy;
            if (Math.Abs(det) < 1e-12)
            {
                return new[] { mz, 0, 0 };
            }

            var b = (sxz * syy - syz * sxy) / det;
            var c = (syz * sxx - sxz * sxy) / det;
            return new[] { mz - b * mx - c * my, b, c };
        }
    }
}
