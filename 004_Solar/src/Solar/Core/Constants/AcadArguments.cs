/*
 * Answers sent to AutoCAD prompts; the leading underscore makes AutoCAD accept the English
 * keyword.
 */
namespace Solar.Core.Constants
{
    public static class AcadArguments
    {
        public const string Yes = "_Y";
        public const string No = "_N";
        public const string Previous = "_PREVIOUS";
    }
}
