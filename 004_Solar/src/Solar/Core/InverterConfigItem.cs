/*
 * Models an inverter in the system configuration: its device and the MPP trackers under it, which
 * the base class sees through Children.
 */
using System.Collections.Generic;

namespace Solar.Core
{
    public class InverterConfigItem : BaseConfigItem
    {
        public Inverter Device { get; set; }

        public List<MPPTracker> Trackers { get; set; } = new List<MPPTracker>();

        public override IEnumerable<BaseConfigItem> Children => Trackers;

        protected override string Kind => "Inverter";

        public static List<InverterConfigItem> GetAlikeInverters(InverterConfigItem item, SystemConfig config)
        {
            // Delegates to SystemConfig.GetAlike with this item's type.
            return config.GetAlike(item);
        }

        public void AddNewTracker(MPPTracker tracker)
        {
            Add(Trackers, tracker);
        }

        internal override void Renumber()
        {
            Renumber(Trackers);
        }

        internal override void RemoveChild(BaseConfigItem item)
        {
            // An argument that is not a tracker becomes null, so nothing is removed.
            Trackers.Remove(item as MPPTracker);
        }
    }
}
