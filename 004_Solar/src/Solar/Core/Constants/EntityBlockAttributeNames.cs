/*
 * Attribute tags for the top-view and side-view text of entity blocks.
 */
namespace Solar.Core.Constants
{
    public static class EntityBlockAttributeNames
    {
        public const string TextTopView = "TextTopView";
        public const string TextSideView = "TextSideView";
    }
}
