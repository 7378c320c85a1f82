using System.Collections.Generic;
using System.Linq;

namespace Solar.Core
{
    /// <summary>
    /// An input of an MPP tracker, taking strings, and Y-connectors that join strings; when it
    /// has a string combiner box, the strings reach it through the box.
    /// </summary>
    public class MPPInput : BaseConfigItem
    {
        public StringCombinerBox StringCombinerBox { get; set; }

        /// <summary>
        /// The handle of the string combiner box's block, null while it is not placed.
        /// </summary>
        public string StringCombinerBoxHandle { get; set; }

        public List<YConnectorConfigItem> YConnectors { get; set; } = new List<YConnectorConfigItem>();

        public List<StringConfigItem> Strings { get; set; } = new List<StringConfigItem>();

        public override IEnumerable<BaseConfigItem> Children => YConnectors.Cast<BaseConfigItem>().Concat(Strings);

        protected override string Kind => "MPP Input";

        public static List<MPPInput> GetAlikedInputs(MPPInput item, SystemConfig config)
        {
            return config.GetAlike(item);
        }

        public void AddNewYConnector(YConnectorConfigItem yConnector)
        {
            Add(YConnectors, yConnector);
        }

        public void AddNewString(StringConfigItem stringItem)
        {
            Add(Strings, stringItem);
        }

        internal override void Renumber()
        {
            Renumber(YConnectors);
            Renumber(Strings);
        }

        internal override void RemoveChild(BaseConfigItem item)
        {
            YConnectors.Remove(item as YConnectorConfigItem);
            Strings.Remove(item as StringConfigItem);
        }
    }
}
