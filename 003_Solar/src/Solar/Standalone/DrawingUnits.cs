/*
 * Drawing length units with explicit values 1 to 6, so default(DrawingUnits) is zero and matches
 * no name.
 */
using Solar.Standalone.Classes;

namespace Solar.Standalone
{
    public enum DrawingUnits
    {
        Millimeters = 1,
        Inches = 2,
        Meters = 3,
        Feet = 4,
        Centimeters = 5,
        Yards =6
    }
}
