using System.Collections.Generic;
using System.Linq;

namespace Solar.Core
{
    /// <summary>
    /// A string of modules in series; it is placed once the string mapping wires it onto modules.
    /// </summary>
    public class StringConfigItem : BaseConfigItem
    {
        public int ModuleCount { get; set; }

        public override IEnumerable<BaseConfigItem> Children => Enumerable.Empty<BaseConfigItem>();

        protected override string Kind => "String";

        public static List<StringConfigItem> GetAlikedStrings(StringConfigItem item, SystemConfig config)
        {
            return config.GetAlike(item);
        }

        internal override void Renumber()
        {
        }

        internal override void RemoveChild(BaseConfigItem item)
        {
        }
    }
}
