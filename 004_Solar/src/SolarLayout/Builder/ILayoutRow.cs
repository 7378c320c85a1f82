using System.Collections.Generic;

namespace SolarLayout.Builder
{
    /// <summary>
    /// Internal interface for classes which represent a single row on a layout.
    /// </summary>
    internal interface ILayoutRow
    {
        /// <summary>
        /// Build the new row.
        /// </summary>
        void Build();

        /// <summary>
        /// Rack instances produced by Build.
        /// </summary>
        List<RackInstanceInfo> Items { get; }
    }
}
