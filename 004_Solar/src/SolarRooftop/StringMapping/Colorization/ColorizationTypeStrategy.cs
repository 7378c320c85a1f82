using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autodesk.AutoCAD.DatabaseServices;
using Solar.Core;
using Solar.Core.Progress;
using SolarRooftop.StringMapping.UI;

namespace SolarRooftop.StringMapping.Colorization
{
    /// <summary>
    /// Gathers the colours of the string plan: which mapping strings, and so modules, share a
    /// colour. With UseEWIndexes the west facing modules of a colour take the next colour index,
    /// so both faces of east-west pairs show.
    /// </summary>
    public abstract class ColorizationTypeStrategy
    {
        private readonly Database _db;
        protected readonly ColorizationModuleStrategy _moduleStrategy;
        protected List<MappingString> _mapStrings;
        protected IProgress _progress;

        protected ColorizationTypeStrategy(Database db, ColorizationModuleStrategy moduleStrategy)
        {
            _db = db;
            _moduleStrategy = moduleStrategy;
        }

        /// <summary>
        /// Whether two colours may go to modules facing the same way.
        /// </summary>
        public abstract bool AllowSameSolutionType { get; }

        public virtual bool UseEWIndexes => false;

        public async Task<List<StringColorInfo>> Collect(Transaction tr, IProgress progress)
        {
            _mapStrings = MappingString.GetFromDrawing(_db, tr);
            _progress = progress;
            var infos = await CollectStringColors();
            Init(infos);
            return infos;
        }

        protected abstract void Init(List<StringColorInfo> stringColorInfos);

        protected abstract Task<List<StringColorInfo>> CollectStringColors();

        /// <summary>
        /// The ids of the mapped strings, each once.
        /// </summary>
        protected List<string> GetStringIDs()
        {
            return _mapStrings.Select(m => m.Id).Distinct().ToList();
        }
    }
}
