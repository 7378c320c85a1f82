/*
 * Text prefix for compass names; the compass block names also start with it.
 */
namespace Solar.Core.Constants
{
    public static class CompassNames
    {
        public const string Prefix = "Compass";
    }
}
