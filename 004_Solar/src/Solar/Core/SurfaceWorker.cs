using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Geo.Geometry;

namespace Solar.Core
{
    public static class SurfaceWorker
    {
        /// <summary>
        /// The faces of the model space solids on the given layers, as triangles whose normals
        /// point out of the solids.
        /// </summary>
        public static List<Triangle> GetTrianglesFromSolids(Database db, Transaction tr, IEnumerable<string> layerNames)
        {
            var layers = new HashSet<string>(layerNames, StringComparer.OrdinalIgnoreCase);
            var triangles = new List<Triangle>();
            foreach (var solid in db.GetEntities<Solid3d>(tr).Where(s => layers.Contains(s.Layer)))
            {
                var mesh = SubDMesh.GetObjectMesh(solid, new MeshFaceterData());
                var vertices = mesh.VertexArray.Select(p => new Vertex(p.X, p.Y, p.Z)).ToList();
                var faces = mesh.FaceArray;
                // Each face is its vertex count and then its vertices, cut here into a fan of
                // triangles around its first vertex.
                for (var i = 0; i < faces.Count; i += faces[i] + 1)
                {
                    for (var corner = 2; corner < faces[i]; corner++)
                    {
                        triangles.Add(new Triangle(vertices[faces[i + 1]], vertices[faces[i + corner]], vertices[faces[i + corner + 1]]));
                    }
                }
            }

            return triangles;
        }
    }
}
