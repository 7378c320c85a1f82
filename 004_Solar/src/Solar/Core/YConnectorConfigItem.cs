/*
 * Models a Y-connector in the system configuration: its device and the strings joined at it,
 * exposed as Children.
 */
using System.Collections.Generic;

namespace Solar.Core
{
    public class YConnectorConfigItem : BaseConfigItem
    {
        public YConnector Device { get; set; }

        public List<StringConfigItem> Strings { get; set; } = new List<StringConfigItem>();

        public override IEnumerable<BaseConfigItem> Children => Strings;

        protected override string Kind => "Y-Connector";

        public static List<YConnectorConfigItem> GetAlikeYConnectors(YConnectorConfigItem item, SystemConfig config)
        {
            return config.GetAlike(item);
        }

        /// <summary>
        /// Unlike the cabinet and transformer adds, this one has no renumber flag.
        /// </summary>
        public void AddNewString(StringConfigItem stringItem)
        {
            Add(Strings, stringItem);
        }

        internal override void Renumber()
        {
            Renumber(Strings);
        }

        internal override void RemoveChild(BaseConfigItem item)
        {
            // An argument that is not a string becomes null and removes nothing.
            Strings.Remove(item as StringConfigItem);
        }
    }
}
