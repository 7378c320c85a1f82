/*
 * Numbers the modules of every layout boundary with text labels inside one transaction. For each
 * boundary it reads an angle from the compass and rotates block references, MText, 3D solids and
 * polylines by minus that angle about the origin. It then sorts that boundary's modules and places
 * a centred MText number at each module's centre, before rotating the same types back by the
 * angle. Everything commits together, so an exception before Commit leaves the drawing as it was.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

using Solar.Core;
using Solar.Standalone;


namespace SolarRooftop.Commands
{
    public static class CommandNumberModules
    {
        [CommandMethod("Prirador_NumberModules")]
        public static void Execute()
        {
            try
            {
                FeatureUsage.OnFeatureUsed(null, null, null, true);
                Document doc = AcadUtility.ActiveDocument;
                if (doc == null) return;
                Database db = doc.Database;

                using (var tr = db.TransactionManager.StartTransaction())
                {
                    List<LayoutBoundary> boundaries = LayoutBoundary.GetBoundaries(db, tr);
                    var modules = ModuleInstance.GetFromDrawing(db, tr, true);

                    foreach (var boundary in boundaries)
                    {
                        // Labels are MText, one of the rotated types, so labels from earlier
                        // boundaries are also turned by each later boundary's pair of rotations.
                        // Each pair cancels out: with an angle of 30°, everything turns by −30°
                        // and then by +30°.
                        double angle = Compass.GetAngleFromBoundary(db, tr, boundary);

                        var types = new[]
                        {
                            typeof(BlockReference),
                            typeof(MText),
                            typeof(Solid3d),
                            typeof(Polyline),
                        };
                        // Turning by −angle about the origin puts the modules into the boundary's
                        // own frame before SortModules orders them.
                        EntityTransform.RotateByAngleZ(-angle, db, tr, types, new Point3d());

                        // Only modules whose SolarBoundaryOwnerId matches this boundary are taken,
                        // so numbering restarts at 1 for every boundary.
                        var moduleInBoundary = modules.Where(a => a.SolarBoundaryOwnerId == boundary.Id).ToList();
                        ModuleInstance.SortModules(moduleInBoundary, tr);
                        for (int i = 0; i < moduleInBoundary.Count; i++)
                        {
                            // Numbering is 1-based: the first sorted module gets 1, the second 2,
                            // and so on.
                            AddText(i + 1, moduleInBoundary[i], db, tr);
                        }
                        // Turning back by +angle restores the drawing and carries the new labels
                        // into place with their modules, because MText is in the same type list.
                        EntityTransform.RotateByAngleZ(angle, db, tr, types, new Point3d());
                    }


                    tr.Commit();
                }
            }
            catch (System.Exception ex)
            {
                ex.Error();
            }
            
        }
        /// <summary>
        /// Builds one number label. It uses the default text style, a fixed height converted from
        /// millimetres, layer "0" and middle-centre attachment at the module's centre, and adds the
        /// label to the database within the caller's transaction.
        /// </summary>
        static void AddText(int index,ModuleInstance instance, Database db, Transaction tr)
        {
            
            TextStyleTableRecord style = TextStyleWorker.CreateDefaultStyle(db, tr);
            using (MText mt = new MText())
            {
                // The index is formatted with the invariant culture, so the digits do not depend
                // on the machine's locale settings.
                mt.Contents = string.Format(CultureInfo.InvariantCulture, "|\\fArial|C0|b0|i0|p46;\\S{0};", index);
                mt.TextStyleId = style.ObjectId;
                // The height is 400 mm converted and rounded into the drawing's current units, so
                // labels keep the same real size in any unit setting.
                mt.TextHeight = VSUnitsconverter.ConvertMMRounded(400, DrawingUnitsManager.CurrentUnits);
                mt.Layer = "0";
                mt.SetAttachmentMovingLocation(AttachmentPoint.MiddleCenter);
                mt.Location = instance.GetCenter(tr);
                AcadUtility.AddToDatabase(mt, db,tr);
            }
        }
       
    }
}
