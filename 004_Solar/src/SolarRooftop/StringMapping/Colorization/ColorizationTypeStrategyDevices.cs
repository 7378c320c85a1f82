/*
 * Groups the drawing's mapping strings by device for colouring: by inverter, or by each MPP input
 * that has a string combiner box. For each device it gathers the ids of its strings, keeps the
 * mapping strings with those ids, and lets the module strategy find their modules. Devices with no
 * mapped strings are dropped and use up no colour. Progress advances by one per device and yields
 * to the UI when needed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autodesk.AutoCAD.DatabaseServices;
using Solar.Core;
using SolarRooftop.StringMapping.UI;

namespace SolarRooftop.StringMapping.Colorization
{
    /// <summary>
    /// Colours the strings of one inverter, or of one string combiner box, alike: each device
    /// takes the next colour index in the configuration's order.
    /// </summary>
    class ColorizationTypeStrategyDevices : ColorizationTypeStrategy
    {
        private readonly SystemConfig _config;
        private readonly ColorizationType _type;

        public ColorizationTypeStrategyDevices(Database db, Transaction tr, ColorizationModuleStrategy moduleStrategy, ColorizationType type)
            : base(db, moduleStrategy)
        {
            _config = SystemConfig.Load(db, tr);
            _type = type;
        }

        public override bool AllowSameSolutionType => true;

        /// <summary>
        /// No setup is needed: the colour index is handed out inside CollectStringColors.
        /// </summary>
        protected override void Init(List<StringColorInfo> stringColorInfos)
        {
        }

        protected override async Task<List<StringColorInfo>> CollectStringColors()
        {
            // Any type other than ByInverter groups by MPP inputs that have a string combiner box;
            // inputs without a box are left out.
            var devices = _type == ColorizationType.ByInverter
                ? _config.GetAllItems().OfType<InverterConfigItem>().Cast<BaseConfigItem>().ToList()
                : _config.GetAllItems().OfType<MPPInput>().Where(i => i.StringCombinerBox != null).Cast<BaseConfigItem>().ToList();
            var infos = new List<StringColorInfo>();
            _progress.Maximum = devices.Count;
            foreach (var device in devices)
            {
                var strings = device.GetAllChildren().OfType<StringConfigItem>().Select(s => s.Id).ToList();
                // Colour indexes run from 1 to 254 in turn and then start again: the first kept
                // device gets 1, the 254th gets 254 and the 255th gets 1. Counting kept devices
                // keeps them consecutive; if the second of three has no strings, the others get 1
                // and 2.
                var info = new StringColorInfo { ID = device.Id, ArrayColorIndex = (short)(infos.Count % 254 + 1) };
                info.MappingStrings.AddRange(_mapStrings.Where(m => strings.Contains(m.Id)));
                if (info.MappingStrings.Count > 0)
                {
                    _moduleStrategy.SetModules(info);
                    infos.Add(info);
                }

                _progress.Value++;
                await _progress.YieldToUIIfNecessary();
            }

            return infos;
        }
    }
}
