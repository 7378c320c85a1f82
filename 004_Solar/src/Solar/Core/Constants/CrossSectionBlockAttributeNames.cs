/*
 * Attribute tag that carries the section name in cross-section blocks.
 */
namespace Solar.Core.Constants
{
    public static class CrossSectionBlockAttributeNames
    {
        public const string CrossSectionName = "SECTION_NAME";
    }
}
