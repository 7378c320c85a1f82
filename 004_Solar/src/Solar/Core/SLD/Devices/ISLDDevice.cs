using Solar.Standalone.Classes;

namespace Solar.Core.SLD.Devices {
    /// <summary>
    /// A device(block reference) in sld.
    /// </summary>
    public interface ISLDDevice {
        /// <summary>
        /// The display name for the Device.
        /// It must not be null or whitespace
        /// Use "?" if you are not sure
        /// </summary>
        string DisplayName { get; }
        /// <summary>
        /// The number of the device
        /// </summary>
        int Quantity { get; }
        /// <summary>
        /// The unique id for the device
        /// </summary>
        string CombinedNumber { get; }
        /// <summary>
        /// The description for the device
        /// </summary>
        string Description { get; }
        /// <summary>
        /// The cable attached to the device
        /// </summary>
        Cable Cable { get; }
    }
}
