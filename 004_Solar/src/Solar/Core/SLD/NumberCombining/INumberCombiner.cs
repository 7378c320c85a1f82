using System.Collections.Generic;

namespace Solar.Core.SLD.NumberCombining {
    /// <summary>
    /// Merges a set of device numbers into one string, limited by MaxListLength.
    /// </summary>
    interface INumberCombiner {
        /// <summary>
        /// The max list length allowed when combined
        /// </summary>
        public int MaxListLength { get; set; }
        /// <summary>
        /// Combine a list of numbers in to a single string
        /// </summary>
        /// <returns>The combinded string</returns>
        public string Combine(IReadOnlyCollection<string> numbers);
        /// <summary>
        /// Try combine a list of numbers in to a single string
        /// </summary>
        /// <returns>Whether the combination is successful</returns>
        public bool TryCombine(IReadOnlyCollection<string> numbers, out string result);
    }
}
