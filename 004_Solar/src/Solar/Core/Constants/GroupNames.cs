/*
 * Display text for the group of items that are not allocated.
 */
namespace Solar.Core.Constants
{
    public static class GroupNames
    {
        public const string NotAllocated = "Not allocated";
    }
}
