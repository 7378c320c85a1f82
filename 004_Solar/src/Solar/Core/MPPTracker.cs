using System.Collections.Generic;

namespace Solar.Core
{
    /// <summary>
    /// A maximum power point tracker of an inverter and the string lengths it takes.
    /// </summary>
    public class MPPTracker : BaseConfigItem
    {
        /// <summary>
        /// Zero when the string length is not fixed but lies between the minimum and maximum.
        /// </summary>
        public int ModuleCountPerString { get; set; }

        public int MinModuleCountPerString { get; set; }

        public int MaxModuleCountPerString { get; set; }

        public List<MPPInput> Inputs { get; set; } = new List<MPPInput>();

        public override IEnumerable<BaseConfigItem> Children => Inputs;

        protected override string Kind => "MPP Tracker";

        public static List<MPPTracker> GetAlikeMpp(MPPTracker item, SystemConfig config)
        {
            return config.GetAlike(item);
        }

        public void AddNewInput(MPPInput input)
        {
            Add(Inputs, input);
        }

        internal override void Renumber()
        {
            Renumber(Inputs);
        }

        internal override void RemoveChild(BaseConfigItem item)
        {
            Inputs.Remove(item as MPPInput);
        }
    }
}
