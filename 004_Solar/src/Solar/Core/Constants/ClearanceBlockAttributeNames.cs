/*
 * Tag of the height label attribute on clearance blocks.
 */
namespace Solar.Core.Constants
{
    public static class ClearanceBlockAttributeNames
    {
        public const string HeightLabel = "HEIGHTLABEL";
    }
}
