/*
 * Manages omitted modules on racks with two commands. Prirador_OmitModules has the user pick
 * modules and merges them with the modules already omitted on every rack in the drawing. It then
 * writes the combined list back to each rack instance involved. Prirador_ResetOmitModules clears
 * the omitted list on each selected rack. Both commands write inside one transaction, commit and
 * then regenerate the editor so the drawing shows the new state.
 */
using System;
using System.Linq;

using Autodesk.AutoCAD.ApplicationServices;

using Solar.Core;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Solar.Core.Selectors;

namespace SolarRooftop.Commands
{

    static class CommandOmitModules
    {
        [CommandMethod("Prirador_OmitModules")]
        public static void ExecuteOmitted()
        {
            Document doc = AcadUtility.ActiveDocument;
            Database db = doc.Database;

            try
            {
                FeatureUsage.OnFeatureUsed();
                if (AcadUtility.ActiveDocument == null) return;

                GroundSelectionRes res;
                // The selector is disposed as soon as the selection returns, before any
                // transaction is opened.
                using (RacksSelector selector = new RacksSelector(doc))
                {
                    res = selector.SelectRacksOrModules(new System.Collections.Generic.List<RackModule>(), true);
                  

                }
                // Nothing changes when the selection returns null or returns no modules.
                if (res == null || res.Modules.Count == 0)
                {
                    return;
                }


                var selModules = res.Modules;
                using (var tr = db.TransactionManager.StartTransaction())
                {


                    var rackInstances = RackInstance.GetFromDrawing(db, tr, true);
                    // Earlier omissions are merged in because SetOmitModules receives the full
                    // list for a rack; the reset command clears a rack by passing an empty list.
                    // Without the merge, picking new modules on a rack would drop its earlier
                    // omissions.
                    var alreadyOmitted = rackInstances.SelectMany(a => a.OmittedModules).ToList();
                    var omittedModules = selModules.Concat(alreadyOmitted).ToList();
                    // Only racks owning at least one newly picked or already omitted module are
                    // rewritten. For example, new picks on racks A and B plus an old omission on C
                    // rewrite A, B and C.
                    var usedRackInstanceIds = omittedModules.Select(a => a.RackInstanceId).Distinct().ToList();
                    foreach (var rackInstanceId in usedRackInstanceIds)
                    {
                        var rackInstance = rackInstances
                            .Find(a => a.InstanceId == rackInstanceId);

                        // A module that names a rack id not found in the drawing aborts the
                        // command. The transaction is then left uncommitted, so no rack changes.
                        if (rackInstance == null) { throw new System.Exception("Can't find rack instance:" + rackInstanceId); }


                        var selectedInThisRack = omittedModules.Where(a => a.RackInstanceId == rackInstanceId)
                                    .ToList();

                        rackInstance.SetOmitModules(selectedInThisRack, db, tr);
                    }
                    tr.Commit();
                }

                doc.Editor.Regen();
            }
            catch (System.Exception ex)
            {
                ex.Error();
            }
        }
        [CommandMethod("Prirador_ResetOmitModules")]
        public static void ExecuteResetOmitted()
        {
            try
            {
                FeatureUsage.OnFeatureUsed();
                if (AcadUtility.ActiveDocument == null) return;

                var doc = AcadUtility.ActiveDocument;
                var db = doc.Database;

                // The user picks block references, limited to solar rack entities, using the reset
                // prompt.
                var selRacks = AcadUtility.SelectSolarObjects(doc,
                Prompts.SelectRackToResetModules, new System.Type[] { typeof(BlockReference) },
                SolarEntityType.SolarRack);

                if (selRacks == null || selRacks.Length == 0) return;

                using (var tr = db.TransactionManager.StartTransaction())
                {
                    foreach (var selRack in selRacks)
                    {
                        var rackInstance = RackInstance.CreateFromEntity(selRack, tr);
                        // Racks that have no omitted modules are skipped, so only racks whose list
                        // actually changes are written.
                        if (rackInstance.OmittedModules.Count > 0)
                        {
                            rackInstance.SetOmitModules(new System.Collections.Generic.List<RackModule>(), db, tr);
                        }

                    }
                    tr.Commit();
                }

                // The regen runs after the commit, so the display reflects the cleared lists.
                doc.Editor.Regen();
            }
            catch (System.Exception ex)
            {
                ex.Error();
            }          
        }
    }
}
