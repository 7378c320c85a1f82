/*
 * Attribute tags for height marker blocks: a single height, or a start and end height.
 */
namespace Solar.Core.Constants
{
    public static class HeightMarkerBlockAttributeNames
    {
        public const string ZHeight = "Z_HEIGHT";
        public const string ZStart = "Z_START";
        public const string ZEnd = "Z_END";
    }
}
