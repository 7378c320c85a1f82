/*
 * Keeps a millimetres-or-drawing-units choice, announces each change of it, and passes that choice
 * to VSUnitsconverter for every rounded and unrounded conversion.
 */
using Solar.Standalone;
using System;

namespace Solar.Core
{
    public class UnitsSettings
    {
        bool useMM = true;
        /// <summary>
        /// The event is raised on every set, even when the value is unchanged.
        /// </summary>
        public bool UseMM { get { return useMM; } set { useMM=value; UseMMChanged?.Invoke(this, EventArgs.Empty); } }
        /// <summary>
        /// Read on each call, so later DrawingUnitsManager changes apply while UseMM is false.
        /// </summary>
        public DrawingUnits UnitsToUse => UseMM ? DrawingUnits.Millimeters : DrawingUnitsManager.CurrentUnits;

        public event EventHandler UseMMChanged;
        public double ConvertMMUnrounded(double val) => VSUnitsconverter.ConvertMMUnrounded(val,UnitsToUse);
        public double ConvertToMMUnrounded(double val) => VSUnitsconverter.ConvertToMMUnrounded(val, UnitsToUse);
        public double ConvertMMRounded(double val) => VSUnitsconverter.ConvertMMRounded(val, UnitsToUse);
        public double ConvertToMMRounded(double val) => VSUnitsconverter.ConvertToMMRounded(val, UnitsToUse);
    }
}
