namespace SolarLayout.ClearanceVisualization
{
    /// <summary>
    /// A point (3D) within a ClearanceRack. Rotation is defined in ClearanceRack instead
    /// of here. This object is a dumb data-holding object and contains nothing more than
    /// X Y and Z coordinates.
    /// </summary>
    public interface IClearancePoint
    {
        /// <summary>
        /// Coordinates only; rotation is held by the owning clearance rack.
        /// </summary>
        double X { get; }
        double Y { get; }
        double Z { get; }
        /// <summary>
        /// Clearance measured at this point.
        /// </summary>
        double Clearance { get; }
    }
}
