/*
 * Converts lengths and areas through one factor per kind of unit, the millimetres in one unit.
 * Dividing by it turns millimetres into units, multiplying turns units into millimetres, and areas
 * use its square. The extension forms take their units from CurrentUnits on each call, so it must
 * be set before they are used.
 */
using System;

namespace Solar.Standalone
{
    /// <summary>
    /// Converts lengths and areas between millimetres and drawing units. The forms without units
    /// use the current units, read through CurrentUnits, which the plug-in sets at its start. The
    /// rounded forms keep three decimals, a millimetre in metres.
    /// </summary>
    public static class VSUnitsconverter
    {
        /// <summary>
        /// Read on every call of the forms without units; they dereference it without a null check.
        /// </summary>
        public static ICurrentUnits CurrentUnits { get; set; }

        private static double GetMillimetersPerUnit(DrawingUnits units)
        {
            switch (units)
            {
                case DrawingUnits.Millimeters:
                    return 1;
                case DrawingUnits.Inches:
                    return 25.4;
                case DrawingUnits.Meters:
                    return 1000;
                case DrawingUnits.Feet:
                    return 304.8;
                case DrawingUnits.Centimeters:
                    return 10;
                case DrawingUnits.Yards:
                    return 914.4;
                default:
                    // A unit kind without a listed factor throws rather than converting with a
                    // wrong one.
                    throw new ArgumentOutOfRangeException(nameof(units));
            }
        }

        public static double ConvertMMUnrounded(double value, DrawingUnits units)
        {
            // For example, 25.4 mm in inches gives 25.4 / 25.4 = 1, and 500 mm in metres gives
            // 0.5.
            return value / GetMillimetersPerUnit(units);
        }

        public static double ConvertToMMUnrounded(double value, DrawingUnits units)
        {
            return value * GetMillimetersPerUnit(units);
        }

        public static double ConvertMMRounded(double value, DrawingUnits units)
        {
            return Math.Round(ConvertMMUnrounded(value, units), 3);
        }

        public static double ConvertToMMRounded(double value, DrawingUnits units)
        {
            return Math.Round(ConvertToMMUnrounded(value, units), 3);
        }

        public static double ConvertAreaRounded(double area, DrawingUnits from, DrawingUnits to)
        {
            var factor = GetMillimetersPerUnit(from) / GetMillimetersPerUnit(to);
            // Area grows with the square of the length factor: 2 in square metres is 2 × 1000 ×
            // 1000 = 2000000 in square millimetres.
            return Math.Round(area * factor * factor, 3);
        }

        public static double ConvertMMUnrounded(this double value)
        {
            return ConvertMMUnrounded(value, CurrentUnits.CurrentUnitsNonStatic);
        }

        public static double ConvertMMUnrounded(this int value)
        {
            // The int is widened to double and then takes the current-units path.
            return ConvertMMUnrounded((double)value);
        }

        /// <summary>
        /// The primary units are the drawing's current units.
        /// </summary>
        public static double ConvertMMToPrimaryUnrounded(double value)
        {
            return ConvertMMUnrounded(value);
        }

        public static double ConvertFromDegreesToRadians(this double degrees)
        {
            // For example, 180 gives π and 90 gives π / 2.
            return degrees * Math.PI / 180;
        }
    }
}
