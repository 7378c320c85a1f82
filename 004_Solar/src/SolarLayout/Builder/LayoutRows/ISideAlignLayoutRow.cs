using Solar.Core;
using System.Collections.Generic;
namespace SolarLayout.Builder.LayoutRows
{
    /// <summary>
    /// These methods will allow a layout row to be aligned to the side of the roof
    /// </summary>
    internal interface ISideAlignLayoutRow : ILayoutRow
    {
        /// <summary>
        /// Builds the row starting from the given X and Y origin.
        /// </summary>
        void Build(double initialX, double initialY);

        /// <summary>
        /// Runtime created racks, lazy initialized
        /// </summary>
        List<Rack> RacksToPlace { get; set; }
    }
}
