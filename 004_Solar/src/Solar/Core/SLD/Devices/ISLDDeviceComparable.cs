namespace Solar.Core.SLD.Devices {
    /// <summary>
    /// A device that can be compared within the list of itself.
    /// E.g. the charger can be compared with other different number of charger,
    /// while fuse can only be compared with the same number of fuse.
    /// </summary>
    interface ISLDDeviceComparable {
        /// <summary>
        /// Check if it can be compared with another ISLDDevice
        /// </summary>
        bool ComparableWith(ISLDDevice x);
        /// <summary>
        /// Get the device comparing hashcode
        /// </summary>
        int GetHashCodeForCompare();
    }
}
