/*
 * Fixed date formats. The quoted slashes and colons stay literal whatever the current culture.
 */
namespace Solar.Core.Constants
{
    public static class DateFormats
    {
        public const string DateFormat = "dd'/'MM'/'yyyy";
        public const string DateTimeFormat = "dd'/'MM'/'yyyy' 'HH':'mm':'ss";
    }
}
