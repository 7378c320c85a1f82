/*
 * The console entry point chains three steps: it parses standard input into CoordinateZ points,
 * meshes them with TriangulateGrid, and passes the triangles as SurfaceGrading data to
 * GradingCalculation. GradingCalculation gets its file access through the local FileWrapper. The
 * program then prints the mesh counts, the fill, cut and area totals, and one line per graded
 * surface point.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using GroundGrading;
using GroundGrading.Enums;
using GroundGrading.JSON;
using NetTopologySuite.Geometries;
using Prirador.Utilities.Wrappers;
using Solar.Standalone.Geometry;

namespace GradingExample
{
    /// <summary>
    /// Reads terrain points as "x y z", one a line, from standard input, meshes them with
    /// TriangulateGrid and prints the surface grading of that mesh. The optional argument is the
    /// folder for intermediate files.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Forwards each IFileWrapper call directly to System.IO.File, so GradingCalculation writes
        /// to the real disk.
        /// </summary>
        private sealed class FileWrapper : IFileWrapper
        {
            public void WriteAllBytes(string path, byte[] data) => File.WriteAllBytes(path, data);

            public bool Exists(string path) => File.Exists(path);

            public void WriteAllText(string path, string data) => File.WriteAllText(path, data);
        }

        public static void Main(string[] args)
        {
            var points = new List<Coordinate>();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // Spaces, tabs and commas all separate values, and repeated separators are
                // dropped, so "1, 2 3" gives three parts. A blank or whitespace-only line gives no
                // parts and is skipped.
                var parts = line.Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0)
                {
                    continue;
                }

                // Only the first three parts are read, and extra values on a line are ignored;
                // fewer than three throws IndexOutOfRangeException. The invariant culture makes
                // the dot the decimal mark on any machine.
                points.Add(new CoordinateZ(
                    double.Parse(parts[0], CultureInfo.InvariantCulture),
                    double.Parse(parts[1], CultureInfo.InvariantCulture),
                    double.Parse(parts[2], CultureInfo.InvariantCulture)));
            }

            var triangles = new TriangulateGrid(points).GetTriangles();
            Console.WriteLine($"{points.Count} points, {triangles.Count} triangles");

            // Without an argument, the system temp folder receives the intermediate files.
            var folder = args.Length > 0 ? args[0] : Path.GetTempPath();
            // Surface grading passes null for the piling data and supplies only the mesh.
            var request = new GroundGradingRequest(GradingTypeEnum.SurfaceGrading, folder, null, new GradingData(triangles));
            var result = new GradingCalculation(new FileWrapper()).Calculate(request);

            // FormattableString.Invariant keeps the dot decimal mark whatever the culture, and
            // 0.### rounds to at most three decimals, so 1.23456 prints as 1.235.
            Console.WriteLine(FormattableString.Invariant($"fill {result.Fill:0.###}, cut {result.Cut:0.###}, area {result.Area:0.###}"));
            Console.WriteLine("x y graded-z delta");
            foreach (var note in result.Surface.SurfacePoints)
            {
                Console.WriteLine(FormattableString.Invariant($"{note.Coordinate.X} {note.Coordinate.Y} {note.Coordinate.Z:0.###} {note.Delta:0.###}"));
            }
        }
    }
}
