namespace Solar.Core.Constants
{
    /// <summary>
    /// Constants for the string mapping labels
    /// </summary>
    public static class StringmappingLabels
    {
        /// <summary>
        /// Label text used for string mapping directions; the values are compared as plain strings.
        /// </summary>
        public const string Up   = "Up";
        public const string Down  = "Down";
        public const string Left = "Left";
        public const string Right = "Right";
    }
}
