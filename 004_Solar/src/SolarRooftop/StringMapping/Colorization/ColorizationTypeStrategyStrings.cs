/*
 * Builds one color entry per string ID from the mapping, takes its color from the first mapped
 * string with that ID, and lets the module strategy attach modules. Progress advances once per ID
 * and yields to the UI between IDs. Init then turns on east-west indexes only when entries exist
 * and none has an Empty module solution.
 */
using Solar.Core;
using SolarRooftop.StringMapping.UI;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SolarRooftop.StringMapping.Colorization
{
    /// <summary>
    /// Ця стратегія кольоризує стрінги на основі ID стрінгів із мапінгу, нічого не намагаючись порівнювати
    /// </summary>
    class ColorizationTypeStrategyStrings : ColorizationTypeStrategy
    {
        public ColorizationTypeStrategyStrings(Autodesk.AutoCAD.DatabaseServices.Database db, ColorizationModuleStrategy moduleStrategy)
            : base(db, moduleStrategy)
        {
        }

        /// <summary>
        /// Stays false until Init runs.
        /// </summary>
        private bool _useEWIndexes = false;

        public override bool AllowSameSolutionType => false; // "=" не можна
        public override bool UseEWIndexes => _useEWIndexes;

        protected override void Init(List<StringColorInfo> stringColorInfos)
        {
            _useEWIndexes = EachStringFacesOneWay(stringColorInfos);
        }

        protected override async Task<List<StringColorInfo>> CollectStringColors()
        {
            var foundStringColors = new List<StringColorInfo>();

            var ids = GetStringIDs();
            // Each ID adds one to Value, so the extra 20 leaves headroom above that count.
            _progress.Maximum = ids.Count + 20;

            foreach (var id in ids)
            {
                // All strings sharing an ID join one entry; an ID with no matching strings
                // produces no entry.
                var stringsWithId = _mapStrings.Where(a => a.Id == id).ToList();
                if (!stringsWithId.Any()) continue;

                var info = new StringColorInfo
                {
                    ID = id,
                    ArrayColorIndex = stringsWithId.First().MappingStringColorIndex,
                };
                info.MappingStrings.AddRange(stringsWithId);

                _moduleStrategy.SetModules(info);

                foundStringColors.Add(info);

                _progress.Value++;
                await _progress.YieldToUIIfNecessary();
            }

            return foundStringColors;
        }

        /// <summary>
        /// Чи всі стрінги мають модулі
        /// </summary>
        private bool EachStringFacesOneWay(List<StringColorInfo> infos)
        {
            // An empty list turns east-west indexes off.
            if (!infos.Any()) return false;

            foreach (var si in infos)
            {
                // Stops at the first entry whose combined module solution is Empty.
                if (_moduleStrategy.GetSolutionAllModules(si) == SolutionType.Empty)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
