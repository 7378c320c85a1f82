using System.Collections.Generic;

namespace SolarRooftop.Builders
{
    /// <summary>
    /// The modules a rooftop build has placed so far, in the order it placed them.
    /// </summary>
    public class ContainerRow
    {
        public List<ContainerItemInfo> BaseItems { get; } = new List<ContainerItemInfo>();
    }
}
