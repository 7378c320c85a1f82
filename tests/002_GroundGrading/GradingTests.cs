/*
 * These tests cover the GroundGrading library. They check how PilingData serializes its mesh and
 * piles to JSON and what GradingCalculation returns for surface grading, pile grading and unknown
 * types. They also check how PilingResult and Surface read result dictionaries of 2D arrays. The
 * local FileWrapper sends file calls to the real disk, so pile grading can write its input file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using GroundGrading;
using GroundGrading.Enums;
using GroundGrading.JSON;
using NetTopologySuite.Geometries;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Prirador.Utilities.Wrappers;
using Xunit;

namespace Tests.GroundGrading
{
    public class GradingTests
    {
        private class FileWrapper : IFileWrapper
        {
            public void WriteAllBytes(string path, byte[] data) => File.WriteAllBytes(path, data);
            public bool Exists(string path) => File.Exists(path);
            public void WriteAllText(string path, string data) => File.WriteAllText(path, data);
        }

        /// <summary>
        /// Two triangles over the unit cells of a 3 x 2 grid of points, ground rising with x * y.
        /// </summary>
        private static List<Triangle> Mesh()
        {
            var triangles = new List<Triangle>();
            for (var x = 0; x < 2; x++)
            {
                // Heights are i * j, so every point on y = 0 is at 0, and (2,1) is at 2.
                Coordinate At(int i, int j) => new CoordinateZ(i, j, i * j);
                triangles.Add(new Triangle(At(x, 0), At(x + 1, 0), At(x + 1, 1)));
                triangles.Add(new Triangle(At(x, 0), At(x + 1, 1), At(x, 1)));
            }

            return triangles;
        }

        [Fact]
        public void PilingInputSerializesMeshAndPiles()
        {
            var data = new PilingData(Mesh());
            // The second argument 0 comes back as min_underground_dist 1 below, so that value is
            // not written unchanged.
            data.Piles.Add(new PileData(5, 0, 2.5, new CoordinateZ(1, 2, 3)));
            var json = JObject.Parse(JsonConvert.SerializeObject(data));

            // Shared corners are written once: 6 points of X, Y, Z.
            Assert.Equal(6, json["mesh"].Count());
            Assert.Equal(3, json["mesh"][0].Count());
            Assert.Equal(1, (double)json["piles"][0]["min_underground_dist"]);
            Assert.Equal(2.5, (double)json["piles"][0]["max_underground_dist"]);

            // Reading the JSON back restores the top height from the coordinate's Z, 3, along with
            // the total length 5.
            var read = JsonConvert.DeserializeObject<PilingData>(json.ToString());
            Assert.Equal(3, read.Piles[0].TopPosZ);
            Assert.Equal(5, read.Piles[0].TotalLength);
        }

        [Fact]
        public void SurfaceGradingReturnsGradedHeightsAndDeltas()
        {
            // Surface grading is given no piling data and an empty folder.
            var request = new GroundGradingRequest(GradingTypeEnum.SurfaceGrading, "", null, new GradingData(Mesh()));
            var result = new GradingCalculation(new FileWrapper()).Calculate(request);

            Assert.Equal(6, result.Surface.SurfacePoints.Count);
            // Every grid node is a mesh point, so the graded height less the delta is the ground.
            Assert.All(result.Surface.SurfacePoints, p =>
                Assert.Equal(p.Coordinate.X * p.Coordinate.Y, p.Coordinate.Z - p.Delta, 6));
            Assert.Equal(6, result.Area);
            Assert.True(result.Fill > 0 && result.Cut > 0);
        }

        [Fact]
        public void PileGradingWritesItsInputToTheRequestFolder()
        {
            // A fresh temp subdirectory ensures that a file left by an earlier run cannot satisfy
            // the existence check.
            var folder = Directory.CreateTempSubdirectory().FullName;
            var request = new GroundGradingRequest(GradingTypeEnum.PileGrading, folder, new PilingData(Mesh()), null);
            var result = new GradingCalculation(new FileWrapper()).Calculate(request);

            Assert.True(File.Exists(Path.Combine(folder, "piles_grids.json")));
            Assert.NotEmpty(result.Surface.SurfacePoints);
        }

        [Fact]
        public void GradingTypeWithoutFunctionThrows()
        {
            var calculation = new GradingCalculation(new FileWrapper());
            var data = new PilingData(Mesh());
            // None is a known value with no grading function and throws NotImplementedException. A
            // number outside the enum throws InvalidEnumArgumentException instead.
            Assert.Throws<NotImplementedException>(() =>
                calculation.Calculate(new GroundGradingRequest(GradingTypeEnum.None, "", data, null)));
            Assert.Throws<InvalidEnumArgumentException>(() =>
                calculation.Calculate(new GroundGradingRequest((GradingTypeEnum)42, "", data, null)));
        }

        [Fact]
        public void ResultWithMissingOrUnevenArraysThrows()
        {
            // Arrays are rows by columns, so this 1 by 2 grid holds two points. Their deltas are
            // the row {1, 2}, in order.
            var grid = new double[1, 2];
            var result = new Dictionary<string, object>
            {
                ["Xspacer"] = grid, ["Yspacer"] = grid, ["delta"] = new double[,] { { 1, 2 } },
                ["referencePlaneMesh"] = new double[,] { { 5, 5 } }
            };
            var summary = new Dictionary<string, object>
            {
                ["Fill_Vol"] = new double[,] { { 1 } }, ["Cut_Vol"] = new double[,] { { 2 } }
            };

            // The summary has no Estimated_Area, so the constructor throws KeyNotFoundException
            // until it is added.
            Assert.Throws<KeyNotFoundException>(() => new PilingResult(result, summary));

            summary["Estimated_Area"] = new double[,] { { 3 } };
            Assert.Equal(new[] { 1.0, 2.0 }, new PilingResult(result, summary).Surface.SurfacePoints.Select(p => p.Delta));

            result.Remove("Yspacer");
            // Surface needs both spacer arrays.
            Assert.Throws<KeyNotFoundException>(() => new Surface(result));

            result["Yspacer"] = new double[2, 2];
            // A 2 by 2 Yspacer no longer matches the 1 by 2 Xspacer and the delta, which gives
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => new Surface(result));
        }
    }
}
