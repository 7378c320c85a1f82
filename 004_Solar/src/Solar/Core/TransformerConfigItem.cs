/*
 * Models a transformer in the system configuration: its device and the LV cabinets under it, which
 * the base class reaches through Children.
 */
using System.Collections.Generic;

namespace Solar.Core
{
    public class TransformerConfigItem : BaseConfigItem
    {
        public Transformer Device { get; set; }

        public List<LVCabinetConfigItem> LVCabinets { get; set; } = new List<LVCabinetConfigItem>();

        public override IEnumerable<BaseConfigItem> Children => LVCabinets;

        protected override string Kind => "Transformer";

        public static List<TransformerConfigItem> GetAlikeTransformers(TransformerConfigItem item, SystemConfig config)
        {
            return config.GetAlike(item);
        }

        /// <param name="rebuildNumbers">also numbers the cabinets anew</param>
        public void AddNewLVCabinet(LVCabinetConfigItem cabinet, bool rebuildNumbers)
        {
            Add(LVCabinets, cabinet);
            // With rebuildNumbers true, the cabinets are renumbered after the add, the new one
            // included.
            if (rebuildNumbers)
            {
                Renumber();
            }
        }

        internal override void Renumber()
        {
            Renumber(LVCabinets);
        }

        internal override void RemoveChild(BaseConfigItem item)
        {
            // An item that is not an LVCabinetConfigItem becomes null and removes nothing.
            LVCabinets.Remove(item as LVCabinetConfigItem);
        }
    }
}
