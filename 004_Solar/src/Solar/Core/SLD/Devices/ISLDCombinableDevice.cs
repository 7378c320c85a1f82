using Solar.Core.SLD.NumberCombining;

namespace Solar.Core.SLD.Devices {
    /// <summary>
    /// An device(block reference) that can be combined with other number of the same device
    /// </summary>
    interface ISLDCombinableDevice : ISLDDeviceComparable, ISLDDevice {
        /// <summary>
        /// Create a combined instance of the class
        /// </summary>
        ISLDDevice CreateCombined(int count, string combinedNumber);
    }
}
