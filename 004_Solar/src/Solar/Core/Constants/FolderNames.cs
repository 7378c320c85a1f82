/*
 * Name of the data folder; a const is read through the type name, so no instance of this struct is
 * needed.
 */
namespace Solar.Core.Constants
{
    public struct FolderNames
    {
        public const string Data = "Data";
    }
}
