using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace Solar.Core.Selectors
{
    /// <summary>
    /// What a selection of racks or modules gave.
    /// </summary>
    public class GroundSelectionRes
    {
        public GroundSelectionRes(List<RackModule> modules)
        {
            Modules = modules;
        }

        public List<RackModule> Modules { get; }
    }

    /// <summary>
    /// Lets the user pick racks and modules of racks one by one. A picked module is selected, or
    /// no longer selected when it was; a picked rack selects all its modules. SelectionChanged
    /// tells of each change, and disposing the selector tells that nothing is selected any more.
    /// </summary>
    public class RacksSelector : IDisposable
    {
        private readonly Document _doc;

        public RacksSelector(Document doc)
        {
            _doc = doc;
        }

        public event SelectionChangedRackModulesEventHandler SelectionChanged;

        /// <summary>
        /// Picking goes on until Enter; starts from the modules given. Null when the user cancels.
        /// </summary>
        public GroundSelectionRes SelectRacksOrModules(List<RackModule> selected, bool isModulesSelectionRequired)
        {
            var modules = new List<RackModule>(selected);
            var options = new PromptNestedEntityOptions(Prompts.SelectRacksOrModules) { AllowNone = true };
            while (true)
            {
                var result = _doc.Editor.GetNestedEntity(options);
                if (result.Status == PromptStatus.Cancel)
                {
                    return null;
                }

                if (result.Status != PromptStatus.OK)
                {
                    return new GroundSelectionRes(modules);
                }

                using (var tr = _doc.TransactionManager.StartTransaction())
                {
                    var module = GetModule(result.ObjectId, tr);
                    var outermost = result.GetContainers().LastOrDefault();
                    var rack = RackInstance.CreateFromEntity(outermost.IsNull ? result.ObjectId : outermost, tr);
                    if (module != null)
                    {
                        var known = modules.Find(m => m.UniqueKey() == module.UniqueKey());
                        if (known == null)
                        {
                            modules.Add(module);
                        }
                        else
                        {
                            modules.Remove(known);
                        }
                    }
                    else if (rack != null)
                    {
                        modules.AddRange(rack.Modules.Where(m => modules.All(k => k.UniqueKey() != m.UniqueKey())));
                    }
                    else
                    {
                        Logger.Error(ErrorMessages.NoSelection);
                        continue;
                    }
                }

                SelectionChanged?.Invoke(modules, isModulesSelectionRequired);
            }
        }

        public void Dispose()
        {
            SelectionChanged?.Invoke(new List<RackModule>(), false);
        }

        /// <summary>
        /// The place a module of a rack's block holds, null for anything else.
        /// </summary>
        private static RackModule GetModule(ObjectId id, Transaction tr)
        {
            if (id.IsNull || tr.GetObject(id, OpenMode.ForRead) is not BlockReference)
            {
                return null;
            }

            var owner = AcadAttributesWorker.GetValue(id, AttributeNames.RackInstanceOwnerId, tr);
            var place = AcadAttributesWorker.GetValue(id, AttributeNames.Index, tr)?.Split(',');
            if (owner == null || place == null)
            {
                return null;
            }

            return new RackModule { RackInstanceId = owner, Row = int.Parse(place[0], CultureInfo.InvariantCulture), Column = int.Parse(place[1], CultureInfo.InvariantCulture) };
        }
    }
}
