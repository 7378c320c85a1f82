using System.Collections.Generic;
using System.Linq;
using Solar.Core;

namespace SolarRooftop.StringMapping
{
    /// <summary>
    /// A string of the system configuration as the string mapping tab lists it: named by the
    /// numbers of the items it is below and its own, such as 1.1.2.1.1.3.
    /// </summary>
    public class RibbonStringInfo
    {
        public RibbonStringInfo(StringConfigItem stringItem)
        {
            String = stringItem;
            var path = new List<BaseConfigItem>();
            for (BaseConfigItem item = stringItem; item != null; item = item.Parent)
            {
                path.Insert(0, item);
            }

            Label = string.Join(".", path.Select(i => i.Number));
            Tracker = path.OfType<MPPTracker>().FirstOrDefault();
        }

        public StringConfigItem String { get; }

        public string Id => String.Id;

        public string Label { get; }

        public MPPTracker Tracker { get; }

        /// <summary>
        /// The strings of the configuration, in its order.
        /// </summary>
        public static List<RibbonStringInfo> GetAll(SystemConfig config)
        {
            return config.GetAllItems().OfType<StringConfigItem>().Select(s => new RibbonStringInfo(s)).ToList();
        }

        /// <summary>
        /// How many modules the string takes: its tracker's fixed count, else its most, 0 when the
        /// tracker sets none.
        /// </summary>
        public int GetModuleCount()
        {
            return Tracker == null ? 0 : Tracker.ModuleCountPerString != 0 ? Tracker.ModuleCountPerString : Tracker.MaxModuleCountPerString;
        }

        /// <summary>
        /// Whether the string may be wired onto that many modules, as its tracker says.
        /// </summary>
        public bool FitsModuleCount(int count)
        {
            if (Tracker == null || (Tracker.ModuleCountPerString == 0 && Tracker.MaxModuleCountPerString == 0))
            {
                return count > 0;
            }

            return Tracker.ModuleCountPerString != 0
                ? count == Tracker.ModuleCountPerString
                : count >= Tracker.MinModuleCountPerString && count <= Tracker.MaxModuleCountPerString;
        }
    }
}
