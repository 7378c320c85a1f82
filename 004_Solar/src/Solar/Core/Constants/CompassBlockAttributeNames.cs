/*
 * Attribute tag that holds the compass name inside compass blocks.
 */
namespace Solar.Core.Constants
{
    public static class CompassBlockAttributeNames
    {
        public const string CompassName = "COMPASSNAME";
    }
}
