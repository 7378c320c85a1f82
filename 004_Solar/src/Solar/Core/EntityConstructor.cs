/*
 * Builds new AutoCAD entities (box and wedge solids, rectangle and chevron polylines, and sets of
 * six Face entities), colours each with the given colour and returns it without adding it to any
 * database, so the caller must append it. The polylines get their vertices at plus or minus half
 * of each length around the world origin. The polyline and wedge builders then apply an optional
 * rotation about the Z axis through the origin, and only after that a displacement to the
 * requested position. That order matters, because a rotation applied after the move would swing
 * the shape around the world origin instead of turning it in place. The face builder does not
 * transform anything; it computes absolute corner points directly from the position.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Solar.Core
{
    /// <summary>
    /// Holds no state: every member is static, and the public constructor does nothing.
    /// </summary>
    public class EntityConstructor
    {
        public EntityConstructor()
        {

        }

        /// <summary>
        /// Creates a 3d cube solid.
        /// </summary>
        /// <param name="position">Position for the cube.</param>
        /// <param name="xLength">Cube lengthX.</param>
        /// <param name="yLength">Cube lengthY.</param>
        /// <param name="zLength">Cube lengthZ.</param>
        /// <returns>3d cube Entity.</returns>
        public static Entity CreateCubeSolid(Point3d position, double xLength, double yLength, double zLength, Color color)
        {
            // Each length must be strictly positive; zero or negative lengths throw
            // ArgumentException before any entity is created.
            if (xLength <= 0)
                throw new ArgumentException("xLength cannot be 0 or less.");
            if (yLength <= 0)
                throw new ArgumentException("yLength cannot be 0 or less.");
            if (zLength <= 0)
                throw new ArgumentException("zLength cannot be 0 or less.");

            Solid3d entity = new();
            entity.CreateBox(xLength, yLength, zLength);
            entity.Color = color;
            // A position at the origin skips the displacement, which would be an identity move;
            // any other position shifts the box by the position's coordinates, e.g. (10, 5, 0)
            // moves it 10 along X and 5 along Y.
            if (position == new Point3d(0, 0, 0))
                return entity;

            Matrix3d positionTransform = Matrix3d.Displacement(new Vector3d(position.X, position.Y, position.Z));
            entity.TransformBy(positionTransform);

            return entity;
        }

        /// <summary>
        /// Creates a 2d polyline.
        /// </summary>
        /// <param name="position">Polyline position.</param>
        /// <param name="xLength">Polyline width.</param>
        /// <param name="yLength">Polyline length.</param>
        /// <returns>2d polyline Entity whose last vertex closes at the same position as the start point.</returns>
        public static Entity CreatePolylineRectangle(Point3d position, double xLength, double yLength, Color color)
        {
            if (xLength <= 0)
                throw new ArgumentException("xLength cannot be 0 or less.");
            if (yLength <= 0)
                throw new ArgumentException("yLength cannot be 0 or less.");

            Polyline polyline = new();
            // The corners are offsets of half of each length from the origin, e.g. xLength 4 and
            // yLength 2 give (-2,-1), (-2,1), (2,1), (2,-1); the fifth vertex repeats the first,
            // so the outline closes through its vertices while the Closed property stays at its
            // default.
            polyline.AddVertexAt(0, new Point2d(-xLength / 2, -yLength / 2), 0, 0, 0);
            polyline.AddVertexAt(1, new Point2d(-xLength / 2, yLength / 2), 0, 0, 0);
            polyline.AddVertexAt(2, new Point2d(xLength / 2, yLength / 2), 0, 0, 0);
            polyline.AddVertexAt(3, new Point2d(xLength / 2, -yLength / 2), 0, 0, 0);
            polyline.AddVertexAt(4, new Point2d(-xLength / 2, -yLength / 2), 0, 0, 0);
            polyline.Color = color;
            if (position == new Point3d(0, 0, 0))
                return polyline;

            // The move is applied only after all vertices exist; with position (10, 5, 0) the
            // example corners end up spanning (8,4,0) to (12,6,0).
            Matrix3d positionTransform = Matrix3d.Displacement(new Vector3d(position.X, position.Y, position.Z));
            polyline.TransformBy(positionTransform);

            return polyline;
        }

        /// <summary>
        /// Creates a 3d cube faces.
        /// </summary>
        /// <param name="position">Position for the cube.</param>
        /// <param name="xLength">Cube lengthX.</param>
        /// <param name="yLength">Cube lengthY.</param>
        /// <param name="zLength">Cube lengthZ.</param>
        /// <returns>3d cube faces List with 6 element.</returns>
        public static List<Entity> CreateCubeFaces(Point3d position, double xLength, double yLength, double zLength, Color color)
        {
            List<Entity> faces = new();

            // Half lengths put each face at plus or minus half a length from the position, so the
            // position is the cube's centre; the lengths are not checked here.
            var lenX = xLength / 2;
            var lenY = yLength / 2;
            var lenZ = zLength / 2;
            Face face;
            // Faces are added in this order: bottom (lowest Z), top, the low-Y side, the high-Y
            // side, the low-X side and the high-X side; the four true flags make all four edges of
            // each face visible.
            face = new(new Point3d(position.X - lenX, position.Y - lenY, position.Z - lenZ),
                       new Point3d(position.X + lenX, position.Y - lenY, position.Z - lenZ),
                       new Point3d(position.X + lenX, position.Y + lenY, position.Z - lenZ),
                       new Point3d(position.X - lenX, position.Y + lenY, position.Z - lenZ), true, true, true, true);
            face.Color = color;
            faces.Add(face);

            face = new(new Point3d(position.X - lenX, position.Y - lenY, position.Z + lenZ),
                       new Point3d(position.X + lenX, position.Y - lenY, position.Z + lenZ),
                       new Point3d(position.X + lenX, position.Y + lenY, position.Z + lenZ),
                       new Point3d(position.X - lenX, position.Y + lenY, position.Z + lenZ), true, true, true, true);
            face.Color = color;
            faces.Add(face);

            face = new(new Point3d(position.X - lenX, position.Y - lenY, position.Z - lenZ),
                        new Point3d(position.X + lenX, position.Y - lenY, position.Z - lenZ),
                        new Point3d(position.X + lenX, position.Y - lenY, position.Z + lenZ),
                        new Point3d(position.X - lenX, position.Y - lenY, position.Z + lenZ), true, true, true, true);
            face.Color = color;
            faces.Add(face);

            face = new(new Point3d(position.X - lenX, position.Y + lenY, position.Z - lenZ),
                        new Point3d(position.X + lenX, position.Y + lenY, position.Z - lenZ),
                        new Point3d(position.X + lenX, position.Y + lenY, position.Z + lenZ),
                        new Point3d(position.X - lenX, position.Y + lenY, position.Z + lenZ), true, true, true, true);
            face.Color = color;
            faces.Add(face);

            face = new(new Point3d(position.X - lenX, position.Y - lenY, position.Z - lenZ),
                        new Point3d(position.X - lenX, position.Y + lenY, position.Z - lenZ),
                        new Point3d(position.X - lenX, position.Y + lenY, position.Z + lenZ),
                        new Point3d(position.X - lenX, position.Y - lenY, position.Z + lenZ), true, true, true, true);
            face.Color = color;
            faces.Add(face);

            face = new(new Point3d(position.X + lenX, position.Y - lenY, position.Z - lenZ),
                        new Point3d(position.X + lenX, position.Y + lenY, position.Z - lenZ),
                        new Point3d(position.X + lenX, position.Y + lenY, position.Z + lenZ),
                        new Point3d(position.X + lenX, position.Y - lenY, position.Z + lenZ), true, true, true, true);
            face.Color = color;
            faces.Add(face);

            // The list always holds exactly six separate Face entities, in the order above.
            return faces;
        }

        public static Solid3d CreateTriangle(Point3d position, double xLength, double yLength, double zLength, double zRotAngle, Color color)
        {
            Solid3d wedge = new();
            // Width and length are passed swapped, with yLength as the wedge's X size and xLength
            // as its Y size; the 90-degree turn added below swaps them back, so with zRotAngle 0
            // the finished wedge spans xLength along X and yLength along Y.
            wedge.CreateWedge(yLength, xLength, zLength);
            wedge.Color = color;

            // default is 90 degrees for easy field control
            zRotAngle += 90;

            // The test runs after the 90 is added, so the rotation is skipped only when the caller
            // passes -90, which leaves yLength along X. The angle is in degrees (90 becomes π/2
            // radians), and the turn is about the Z axis through the origin, before the move to
            // the position.
            if (zRotAngle != 0)
            {
                Matrix3d rotationTransform = Matrix3d.Rotation(zRotAngle / 180.0 * Math.PI, new Vector3d(0, 0, 1),
                    new Point3d(0, 0, 0));
                wedge.TransformBy(rotationTransform);
            }

            // Unlike CreateCubeSolid, this displacement is applied even at the origin, and always
            // after the rotation.
            Matrix3d positionTransform = Matrix3d.Displacement(new Vector3d(position.X, position.Y, position.Z));
            wedge.TransformBy(positionTransform);

            return wedge;
        }

        public static Polyline CreateArrow(Point3d position, double xLength, double yLength, double elevation, double zRotAngle, Color color, bool reverse)
        {
            Polyline arrow = new();

            // The tip is always at the origin. Unreversed, both arms end below it at -yLength/2,
            // so the tip points toward +Y; reversed, the arms end at +yLength/2 and the tip points
            // toward -Y. For example, xLength 2 and yLength 1 give unreversed arms at (-1,-0.5)
            // and (1,-0.5).
            if (reverse)
            {
                arrow.AddVertexAt(0, new Point2d(-xLength / 2, yLength / 2), 0, 0, 0);
                arrow.AddVertexAt(1, new Point2d(0, 0), 0, 0, 0);
                arrow.AddVertexAt(2, new Point2d(+xLength / 2, yLength / 2), 0, 0, 0);
            }
            else
            {
                arrow.AddVertexAt(0, new Point2d(-xLength / 2, -yLength / 2), 0, 0, 0);
                arrow.AddVertexAt(1, new Point2d(0, 0), 0, 0, 0);
                arrow.AddVertexAt(2, new Point2d(+xLength / 2, -yLength / 2), 0, 0, 0);
            }
            arrow.Color = color;

            // default is 90 degrees for easy field control
            zRotAngle += 90;

            // With zRotAngle 0 the added 90 turns the arrow counter-clockwise about Z through the
            // origin, so an unreversed arrow that pointed toward +Y ends up pointing toward -X;
            // the tip sits on the origin, so the turn does not move it.
            if (zRotAngle != 0)
            {
                Matrix3d rotationTransform = Matrix3d.Rotation(zRotAngle / 180.0 * Math.PI, new Vector3d(0, 0, 1),
                    new Point3d(0, 0, 0));
                arrow.TransformBy(rotationTransform);
            }
            // The arrow is lifted after the rotation, so the lift stays along the world Z
            // axis, whatever the angle.
            Matrix3d displacementTransform = Matrix3d.Displacement(new Vector3d(0, 0, elevation));
            arrow.TransformBy(displacementTransform);

            // After both moves the tip lands at the position raised by the elevation, e.g.
            // position (5,5,0) with elevation 2 puts it at (5,5,2).
            Matrix3d positionTransform = Matrix3d.Displacement(new Vector3d(position.X, position.Y, position.Z));
            arrow.TransformBy(positionTransform);

            return arrow;
        }

        public static Polyline CreateRectangle(Point3d position, double xLength, double yLength, double zRotAngle, Color color)
        {
            Polyline rectangle = new();

            // Same five vertices as CreatePolylineRectangle, but here the lengths are not checked.
            rectangle.AddVertexAt(0, new Point2d(-xLength / 2, -yLength / 2), 0, 0, 0);
            rectangle.AddVertexAt(1, new Point2d(-xLength / 2, yLength / 2), 0, 0, 0);
            rectangle.AddVertexAt(2, new Point2d(xLength / 2, yLength / 2), 0, 0, 0);
            rectangle.AddVertexAt(3, new Point2d(xLength / 2, -yLength / 2), 0, 0, 0);
            rectangle.AddVertexAt(4, new Point2d(-xLength / 2, -yLength / 2), 0, 0, 0);

            rectangle.Color = color;

            // default is 90 degrees for easy field control
            zRotAngle += 90;

            // Unlike CreateTriangle, the lengths are not passed swapped, so with zRotAngle 0 the
            // 90-degree turn lays xLength along Y: xLength 4 and yLength 2 give a rectangle
            // spanning 2 along X and 4 along Y.
            if (zRotAngle != 0)
            {
                Matrix3d rotationTransform = Matrix3d.Rotation(zRotAngle / 180.0 * Math.PI, new Vector3d(0, 0, 1),
                    new Point3d(0, 0, 0));
                rectangle.TransformBy(rotationTransform);
            }

            Matrix3d positionTransform = Matrix3d.Displacement(new Vector3d(position.X, position.Y, position.Z));
            rectangle.TransformBy(positionTransform);

            return rectangle;
        }
    }
}
