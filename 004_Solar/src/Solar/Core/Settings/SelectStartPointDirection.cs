using System;

namespace Solar.Core.Settings {

    #region enum: SelectStartPointDirection
    /// <summary>
    /// Enum to contain needed directions
    /// </summary>
    public enum SelectStartPointDirection {
        /// <summary>
        /// No direction is used when position is not in 3x3
        /// </summary>
        None,
        /// <summary>
        /// North-East direction
        /// </summary>
        NE,
        /// <summary>
        /// North direction
        /// </summary>
        N,
        /// <summary>
        /// North-West direction
        /// </summary>
        NW,
        /// <summary>
        /// West direction
        /// </summary>
        W,
        /// <summary>
        /// East direction
        /// </summary>
        E,
        /// <summary>
        /// South-East direction
        /// </summary>
        SE,
        /// <summary>
        /// South direction
        /// </summary>
        S,
        /// <summary>
        /// South-West direction
        /// </summary>
        SW,
        /// <summary>
        /// Custom direction
        /// </summary>
        [Obsolete("Custom direction is no longer supported")]
        Custom
    }
    #endregion
}
