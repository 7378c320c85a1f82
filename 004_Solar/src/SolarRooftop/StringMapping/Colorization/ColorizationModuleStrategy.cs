using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Solar.Core;
using SolarRooftop.StringMapping.UI;

namespace SolarRooftop.StringMapping.Colorization
{
    /// <summary>
    /// Finds the modules of mapping strings: module instances on a roof, the module references
    /// of racks' places on the ground.
    /// </summary>
    public class ColorizationModuleStrategy
    {
        private readonly Transaction _tr;
        private readonly List<ModuleInstance> _modules;
        private readonly List<RackInstance> _racks;

        public ColorizationModuleStrategy(Database db, Transaction tr)
        {
            _tr = tr;
            _modules = ModuleInstance.GetFromDrawing(db, tr, false);
            _racks = RackInstance.GetFromDrawing(db, tr, false);
        }

        public void SetModules(StringColorInfo info)
        {
            foreach (var mapping in info.MappingStrings)
            {
                info.Modules.AddRange(_modules.Where(m => mapping.ModuleInstanceIds.Contains(m.InstanceId)).Select(m => m.ObjectId));
                foreach (var place in mapping.RackModules)
                {
                    var id = _racks.FirstOrDefault(r => r.InstanceId == place.RackInstanceId)?.GetModuleId(place, _tr) ?? ObjectId.Null;
                    if (!id.IsNull)
                    {
                        info.Modules.Add(id);
                    }
                }
            }
        }

        /// <summary>
        /// The way a module faces; rack modules face the rack's way, Undefined.
        /// </summary>
        public SolutionType GetSolution(ObjectId module)
        {
            var solution = AcadAttributesWorker.GetValue(module, ESolarAttrKeys.SolutionType, _tr);
            return solution == null ? SolutionType.Undefined : System.Enum.Parse<SolutionType>(solution);
        }

        /// <summary>
        /// The way all the modules face, Empty when they differ or there are none.
        /// </summary>
        public SolutionType GetSolutionAllModules(StringColorInfo info)
        {
            var solutions = info.Modules.Select(GetSolution).Distinct().ToList();
            return solutions.Count == 1 ? solutions[0] : SolutionType.Empty;
        }
    }
}
