/*
 * Colours the string plan in one transaction under a document lock, then regenerates the view.
 * NoColorization sets every module in the drawing back to ByLayer and each mapping string back to
 * its stored colour index, whatever the mode. Otherwise a strategy by string or by device gives
 * groups, each with a colour index, and the mode picks whether the group's modules or its mapping
 * strings take that colour. With a strategy that uses east and west indexes, west modules take the
 * index plus one.
 */
using System.Linq;
using System.Threading.Tasks;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Solar.Core;
using Solar.Core.Progress;
using SolarRooftop.StringMapping.Colorization;
using AcadPolyline = Autodesk.AutoCAD.DatabaseServices.Polyline;

namespace SolarRooftop.StringMapping
{
    /// <summary>
    /// Where the string plan's colours go.
    /// </summary>
    public enum ColorizationMode
    {
        OnModules,
        OnStrings,
    }

    public enum ColorizationType
    {
        ByInverter,
        ByStringCombinerBox,
        ByString,
        NoColorization,
    }

    /// <summary>
    /// Colours the string plan: the modules, or the mapping strings, of each string, inverter or
    /// string combiner box in a colour of its own. No colorization gives the modules their layer's
    /// colour and the strings their own again.
    /// </summary>
    public class ModuleColorizatorForStringPlan
    {
        private readonly Document _doc;

        /// <summary>
        /// Private so instances come only from Create.
        /// </summary>
        private ModuleColorizatorForStringPlan(Document doc)
        {
            _doc = doc;
        }

        public static ModuleColorizatorForStringPlan Create(Document doc)
        {
            return new ModuleColorizatorForStringPlan(doc);
        }

        public async Task Execute(ColorizationMode mode, ColorizationType type, IProgress progress)
        {
            var db = _doc.Database;
            using (_doc.LockDocument())
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var moduleStrategy = new ColorizationModuleStrategy(db, tr);
                if (type == ColorizationType.NoColorization)
                {
                    var all = new UI.StringColorInfo();
                    all.MappingStrings.AddRange(MappingString.GetFromDrawing(db, tr));
                    moduleStrategy.SetModules(all);
                    // The modules found through strings are joined with every module in the
                    // drawing, so modules with no string are reset too; an entity in both is
                    // simply set twice.
                    foreach (var id in all.Modules.Concat(ModuleInstance.GetFromDrawing(db, tr, false).Select(m => m.ObjectId)))
                    {
                        ((Entity)tr.GetObject(id, OpenMode.ForWrite)).Color = AcadColors.ByLayer;
                    }

                    foreach (var mapping in all.MappingStrings)
                    {
                        ((Entity)tr.GetObject(mapping.ObjectId, OpenMode.ForWrite)).Color = Color.FromColorIndex(ColorMethod.ByAci, mapping.MappingStringColorIndex);
                    }
                }
                else
                {
                    // ByInverter and ByStringCombinerBox both go to the device strategy, which
                    // tells them apart by the type it is given.
                    ColorizationTypeStrategy strategy = type == ColorizationType.ByString
                        ? new ColorizationTypeStrategyStrings(db, moduleStrategy)
                        : new ColorizationTypeStrategyDevices(db, tr, moduleStrategy, type);
                    foreach (var info in await strategy.Collect(tr, progress))
                    {
                        var targets = mode == ColorizationMode.OnModules ? info.Modules : info.MappingStrings.Select(m => m.ObjectId).ToList();
                        foreach (var id in targets)
                        {
                            // The east and west shift applies only to modules; strings always take
                            // the group's own index.
                            var west = strategy.UseEWIndexes && mode == ColorizationMode.OnModules && moduleStrategy.GetSolution(id) == SolutionType.West;
                            ((Entity)tr.GetObject(id, OpenMode.ForWrite)).Color = Color.FromColorIndex(ColorMethod.ByAci, (short)(info.ArrayColorIndex + (west ? 1 : 0)));
                        }
                    }
                }

                tr.Commit();
            }

            // Called after the transaction ends, so the view shows the committed colours.
            _doc.Editor.Regen();
        }
    }
}
