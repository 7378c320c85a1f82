/*
 * Models an LV cabinet in the system configuration: its device and the inverters under it, exposed
 * as Children; adding an inverter may renumber the list.
 */
using System.Collections.Generic;

namespace Solar.Core
{
    public class LVCabinetConfigItem : BaseConfigItem
    {
        public LVCabinet Device { get; set; }

        public List<InverterConfigItem> Inverters { get; set; } = new List<InverterConfigItem>();

        public override IEnumerable<BaseConfigItem> Children => Inverters;

        protected override string Kind => "LV Cabinet";

        public static List<LVCabinetConfigItem> GetAlikeLvCabinets(LVCabinetConfigItem item, SystemConfig config)
        {
            return config.GetAlike(item);
        }

        /// <param name="rebuildNumbers">also numbers the inverters anew</param>
        public void AddNewInverter(InverterConfigItem inverter, bool rebuildNumbers)
        {
            Add(Inverters, inverter);
            // Renumbering runs only after the add, so the new inverter is included in it.
            if (rebuildNumbers)
            {
                Renumber();
            }
        }

        internal override void Renumber()
        {
            Renumber(Inverters);
        }

        internal override void RemoveChild(BaseConfigItem item)
        {
            // An item that is not an InverterConfigItem becomes null and removes nothing.
            Inverters.Remove(item as InverterConfigItem);
        }
    }
}
