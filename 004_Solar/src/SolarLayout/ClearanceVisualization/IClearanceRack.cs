using Solar.Core;
using System.Collections.Generic;

namespace SolarLayout.ClearanceVisualization
{
    /// <summary>
    /// A Rack for which multiple clearance points have been pre-calculated. All path visualizers
    /// should implement this as a sort of intermediate object from Rack.
    /// 
    /// Only pass objects implementing this interface to other path planners.
    /// </summary>
    public interface IClearanceRack
    {
        /// <summary>
        /// Implementations should ensure that points for navigation remain as close to the axis
        /// of the rack as possible. E.g. if the rack is oversized (for path analysis with a safety
        /// buffer distance), only points within the actual rack boundaries should be returned.
        /// </summary>
        IReadOnlyList<IClearancePoint> ClearancePoints { get; }
        /// <summary>
        /// Rotation applies to all of this rack's clearance points.
        /// </summary>
        double Rotation { get; }
        Rack Rack { get; }
        string InstanceId { get; }
        /// <summary>
        /// Native object id held as a pointer-sized integer.
        /// </summary>
        nint ObjectId { get; }
    }
}
