/*
 * Places solar module block references on a roof surface. GetRotationAndPosition samples the
 * surface under a module footprint. It returns the module's tilt about X and Y and a base point
 * whose elevation is midway between the highest and lowest rotated corner. CreateContainerItem
 * builds the block at the origin, turns it by the row angle about X, lifts it above its base,
 * turns it about Y, then moves it to that base point, assigns a solution layer and tags it with
 * attributes. Each result is appended to the container's items, and West placements read the last
 * appended item, so call order matters.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Geo.Geometry;
using NetTopologySuite.Geometries;
using Solar.Core;
using Solar.Standalone;
using Solar.Standalone.Geometry;
using Solar.Standalone.Utilities;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SolarRooftop.Builders;

internal class BuilderHelper
{
    /// <summary>
    /// Computes the X/Y tilt in degrees and the insertion point for a module whose left end is at
    /// `left` and whose width is centred on `centerY`.
    /// </summary>
    public static void GetRotationAndPosition(SurfaceManager surfaceManager, double left, double centerY, Module module, double totalWidth, bool translateY, out Point3d pos, out Vertex rotation)
    {
        // The module footprint is centred on `centerY` across its width and runs from `left` along
        // its length.
        var envelope = new Envelope(new Coordinate(left, centerY - module.Width / 2), new Coordinate(left + module.Length, centerY + module.Width / 2));
        // The frame is a temporary polyline used only to get rotated corner coordinates; it is
        // never added to a database, and `using` disposes it.
        using var moduleFrame = new Polyline();
        moduleFrame.SetPoints(new List<Point3d>
        {
            new(envelope.MinX, envelope.MinY, 0),
            new(envelope.MinX, envelope.MaxY, 0),
            new(envelope.MaxX, envelope.MaxY, 0),
            new(envelope.MaxX, envelope.MinY, 0)
        });
        var moduleFrameGeom = moduleFrame.ToNetTopo().ToPolygon();
        // Angles are sampled along the left edge (for X) and along the bottom edge (for Y), each
        // starting from the lower-left corner. A turn about Y by a positive angle lowers +X, so
        // the rise along X turns the module by its negative.
        var angleX = surfaceManager.GetSurfaceAngle(envelope.MinX, envelope.MinY, envelope.MinX, envelope.MaxY);
        var angleY = -surfaceManager.GetSurfaceAngle(envelope.MinX, envelope.MinY, envelope.MaxX, envelope.MinY);
        rotation = new Vertex(angleX, angleY);
        // Both rotations pivot on the footprint's centre, so the corners move symmetrically before
        // their elevations are sampled.
        var offsetCentral = new Point3d(left + module.Length / 2, centerY, 0);
        moduleFrame.RotateAtX(angleX, offsetCentral);
        moduleFrame.RotateAtY(angleY, offsetCentral);
        // The polygon ring repeats its first coordinate to close, but a repeated value cannot
        // change the max or min below.
        var cornerElevations = moduleFrame.ToNetTopo().ToPolygon().Coordinates
            .Select(c => surfaceManager.GetElevation(c.X, c.Y))
            .ToList();
        // For corner elevations 10, 12, 11 and 13 the result is (13 + 10) / 2 = 11.5.
        var centerElevation = (cornerElevations.Max() + cornerElevations.Min()) / 2;
        // X stays at the left end rather than the centre; only the elevation comes from the
        // sampled corners.
        pos = new Point3d(left, centerY, centerElevation);
    }

    public static ContainerItemInfo CreateContainerItem(ContainerRow container, string blockPath, BlockTable table, Module module, Point3d pos, Vertex rotation, double angle, double tiltAngle, SolutionType solution, bool translateAngle, bool beautify, bool create, Database db, Transaction tr, bool createInvalid)
    {
        BlockReference moduleRef = null;
        var dZero = new Point3d(0, 0, 0);
        if (create)
        {
            // An Undefined solution uses the West block only for angles strictly between -180 and
            // 0, so -30 picks West while 0 and -180 do not.
            var isWestSolution = solution == SolutionType.West || ((solution == SolutionType.Undefined) && angle is < 0 and > -180);
            var blockNameFinal = module.GetBlockName(beautify, isWestSolution);
            var blockId = table[blockNameFinal];
            moduleRef = new BlockReference(new Point3d(0, 0, 0), blockId);
        }
        var angleToRotate = translateAngle ? -angle : angle;
        // The angle is in degrees and the block turns about the world X axis through the origin,
        // where the reference was inserted.
        var rotationXMatrix = Matrix3d.Rotation(angleToRotate.ConvertFromDegreesToRadians(), Vector3d.XAxis, new Point3d(0, 0, 0));

        if (create)
        {
            moduleRef.TransformBy(rotationXMatrix); //  сначала rotation, потом displacement - иначе displatement ломается
            if (!createInvalid)
            {
                if (solution != SolutionType.Undefined)
                {
                    var updownRot = angleToRotate;
                    if (solution == SolutionType.West)
                    {
                        var lastItem = container.BaseItems.LastOrDefault();
                        // A West module reuses the previous item's tilt when that item sits at the
                        // same X (within 0.1 mm) or is an East module, so both halves of a pair
                        // get the same lift.
                        if (lastItem != null && (Math.Abs(lastItem.Position.X - pos.X) <
                            0.1.ConvertMMUnrounded() || lastItem.SolutionType == SolutionType.East))
                        {
                            updownRot = lastItem.TiltAngleToHorz;
                        }
                    }
                    // Lifting by half the width times the sine raises the lower edge of a module
                    // turned about its centre line back to the base; a 1000 mm wide module at 30°
                    // is raised 0.5 * 500 = 250.
                    var updown = Math.Abs(Math.Sin(updownRot.ConvertFromDegreesToRadians())) * module.Width / 2;
                    var liftVector = new Vector3d(0, 0, updown);
                    var liftTransform = Matrix3d.Displacement(liftVector);
                    moduleRef.TransformBy(liftTransform);
                }
                else
                {
                    #region computationalGeometry

                    // Works in the plane across the module: a line through the origin sloped by
                    // -tiltAngle, and vertical rays of length h rising from each module edge at
                    // (±dW, ±dWy).
                    var h = 20000.ConvertMMUnrounded();
                    var dH = Math.Tan((-tiltAngle).ConvertFromDegreesToRadians()) * h;
                    var dW = Math.Cos(angle.ConvertFromDegreesToRadians()) * module.Width / 2;
                    var dWy = Math.Sin(angle.ConvertFromDegreesToRadians()) * module.Width / 2;
                    var lineNormal = new LineSegment(new Coordinate(-h, -dH), new Coordinate(h, dH));
                    var lineW = new Coordinate(-dW, -dWy);
                    var lineStart = new LineSegment(lineW, new Coordinate(-dW, -dWy + h));
                    var lineE = new Coordinate(dW, dWy);
                    var lineEnd = new LineSegment(lineE, new Coordinate(dW, dWy + h));
                    var coordStart = lineNormal.Intersection(lineStart);
                    var coordEnd = lineNormal.Intersection(lineEnd);
                    // A ray that does not reach the sloped line gives no intersection and counts
                    // as 0. With tilt 0, angle 30° and width 1000, the low edge (-433, -250) meets
                    // y = 0 after 250, and the high edge does not meet it.
                    var distStart = coordStart?.Distance(lineW) ?? 0;
                    var distEnd = coordEnd?.Distance(lineE) ?? 0;
                    #endregion
                    // The larger gap moves the module until its lower edge clears the sloped line.
                    var updown = Math.Max(distStart, distEnd);
                    var liftVector = new Vector3d(0, 0, updown);
                    var liftTransform = Matrix3d.Displacement(liftVector);
                    moduleRef.TransformBy(liftTransform);
                }
            }
        }
        else
        {
            dZero.TransformBy(rotationXMatrix);
        }

        // rotation.Y is in degrees; the pivot is the axis parallel to Y at x = Length/2, the
        // centre of the module's length in block coordinates.
        var rotationYMatrix = Matrix3d.Rotation(rotation.Y * Math.PI / 180, Vector3d.YAxis, new Point3d(module.Length / 2, 0, 0));
        if (create)
        {
            moduleRef.TransformBy(rotationYMatrix);
            if (!createInvalid)
            {
                var elevation = 0d;
                var elevationOffset = new Vector3d(0, 0, -elevation);
                var updownTransform = Matrix3d.Displacement(elevationOffset);
                moduleRef.TransformBy(updownTransform);
            }
        }
        else
        {
            dZero.TransformBy(rotationYMatrix); //rotation around Y
        }
        if (create)
        {
            // Moving to `pos` comes last so the earlier rotations still pivot about the block's
            // own axes.
            var translation = pos.ToVector3d(); 
            var translationPointToPoint = Matrix3d.Displacement(translation);
            moduleRef.TransformBy(translationPointToPoint);

            switch (solution)
            {
                case SolutionType.Undefined:
                    moduleRef.LayerId = LayersInformation.Instance.SolarModulesSouth.Create(db, tr);
                    break;
                case SolutionType.East:
                    moduleRef.LayerId = LayersInformation.Instance.SolarModulesEast.Create(db, tr);
                    break;
                case SolutionType.West:
                    moduleRef.LayerId = LayersInformation.Instance.SolarModulesWest.Create(db, tr);
                    break;
                // Any other solution value leaves the layer as the reference already had it.
                default:
                    break;
            }
            moduleRef.Color = AcadColors.ByLayer;
            moduleRef.AddToDatabase(db, tr);

            // Position is read after all transforms, so it holds the lifted, rotated and moved
            // insertion point rather than `pos`.
            var res = new ContainerItemInfo(moduleRef.ObjectId, moduleRef.Position, angle, rotation, solution);
            container.BaseItems.Add(res);

            var attributes = new List<AcadAttribute>();
            attributes.Add(new AcadAttribute(ESolarAttrKeys.EntityType, SolarEntityType.SolarModule.CurrentName));
            attributes.Add(new AcadAttribute(ESolarAttrKeys.ModuleId, module.DatabaseId));
            // Invariant culture keeps the decimal separator the same on every machine that reads
            // the attribute back.
            attributes.Add(new AcadAttribute(ESolarAttrKeys.Angle, angle.ToString(CultureInfo.InvariantCulture)));
            attributes.Add(new AcadAttribute(ESolarAttrKeys.SolutionType, solution.ToString()));
            attributes.Add(new AcadAttribute(ESolarAttrKeys.ContainerName, blockPath));
            attributes.Add(new AcadAttribute(ESolarAttrKeys.Guid, GuidTool.GenGuid()));
            // Attributes are attached after AddToDatabase because they are keyed by the
            // reference's ObjectId.
            moduleRef.ObjectId.AddValues(attributes, tr);
            return res;
        }
        else
        {
            // Without a block, the item records `pos` and a null id but is still appended, so
            // later West placements can pair with it.
            var res = new ContainerItemInfo(ObjectId.Null, pos, angle, rotation, solution);
            container.BaseItems.Add(res);
            return res;
        }
    }
}
