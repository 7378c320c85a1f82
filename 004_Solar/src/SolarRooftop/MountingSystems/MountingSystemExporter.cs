/*
 * Places rooftop roof-zone entities in the drawing for each layout boundary, reading every
 * boundary from the database when the caller passes none. One overload builds zones from a roof
 * solid inside the caller's open transaction. The other fits caller-supplied polylines into
 * boundaries in its own transaction and commits it at the end.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Solar.Core;
using Solar.ModuleValidation;
using SolarRooftop.Layout;
using System.Collections.Generic;
using System.Linq;

namespace SolarRooftop.MountingSystems
{
    public class MountingSystemExporter
    {
        public MountingSystemExporter()
        {

        }

        protected static void PlaceRoofZone(Database database, Solid3d roofSolid, double distanceFromEdge, string layerString, List<LayoutBoundary> boundariesToCheck = null)
        {
            // This uses the active top transaction and neither commits nor disposes it, so a
            // caller must have one open and commit it afterwards.
            Transaction transaction = database.TransactionManager.TopTransaction;
            // A null list means every boundary is checked, and the lookup uses the same
            // transaction as the builders.
            if (boundariesToCheck is null)
            {
                boundariesToCheck = LayoutBoundary.GetBoundaries(database, transaction, false, false);
            }

            foreach (LayoutBoundary boundary in boundariesToCheck)
            {
                RooftopZoneBuilder builder = new RooftopZoneBuilder(boundary, database, transaction);
                builder.BuildRooftopRoofZone(roofSolid, distanceFromEdge, layerString);
            }
        }

        /// <summary>
        /// Each polyline that a boundary takes is removed from roofZonesToAdd, so afterwards the
        /// caller's list holds only the zones that fit no boundary.
        /// </summary>
        protected static void PlaceRoofZone(Database database, List<Polyline> roofZonesToAdd, string layerString, List<LayoutBoundary> boundariesToCheck = null)
        {
            using (Transaction transaction = database.TransactionManager.StartTransaction())
            {
                if (boundariesToCheck is null)
                {
                    boundariesToCheck = LayoutBoundary.GetBoundaries(database, transaction, false, false);
                }

                foreach (LayoutBoundary boundary in boundariesToCheck)
                {
                    RooftopZoneBuilder builder = new RooftopZoneBuilder(boundary, database, transaction);

                    // Once every zone has been placed, the remaining boundaries are skipped.
                    if (roofZonesToAdd.Count == 0)
                    {
                        break;
                    }

                    // Removal waits until the inner loop ends, because changing roofZonesToAdd
                    // while enumerating it would throw.
                    List<Polyline> addedRoofZones = new List<Polyline>();

                    foreach (Polyline roofZone in roofZonesToAdd)
                    {
                        List<BlockReference> insideModulesInBoundary = boundary.GetInsideModulesBlockRefs(database, transaction);

                        // With no modules in the boundary the angle is 0 and the zone is not
                        // turned. Otherwise the first module's block reference sets the rotation.
                        double angle = insideModulesInBoundary.Count == 0 ? 0 : Compass.GetAngleFromBlockRef(database, transaction, insideModulesInBoundary.FirstOrDefault(), true);
                        EntityTransform.RotateByAngleZ(roofZone, angle, transaction);

                        if (boundary.RoofSolid is not null && roofZone.ToNetTopoPolygon(true).Within(boundary.RoofSolid.GetOutlinePolygon()))
                        {
                            builder.BuildRooftopZone(roofZone, SolarEntityType.RooftopRoofZone, layerString);
                            addedRoofZones.Add(roofZone);
                        }
                        else
                        {
                            // Rotating back restores the original orientation, so the next
                            // boundary starts from the same shape. Placed zones keep their
                            // rotation.
                            EntityTransform.RotateByAngleZ(roofZone, -angle, transaction);
                        }
                    }

                    // Each zone goes to at most one boundary, the first whose roof outline
                    // contains it.
                    foreach (Polyline addedRoofZone in addedRoofZones)
                    {
                        roofZonesToAdd.Remove(addedRoofZone);
                    }
                }

                transaction.Commit();
            }
        }
    }
}
