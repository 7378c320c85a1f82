using System;

namespace Solar.Standalone
{
    public interface ICurrentUnits
    {
        /// <summary>
        /// Raised after <see cref="CurrentUnitsNonStatic"/> has changed.
        /// </summary>
        event EventHandler CurrentUnitsChanged;

        /// <summary>
        /// Read this after CurrentUnitsChanged fires to get the new units.
        /// </summary>
        DrawingUnits CurrentUnitsNonStatic { get; }
    }
}
