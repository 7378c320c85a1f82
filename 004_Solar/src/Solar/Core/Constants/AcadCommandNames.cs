/*
 * Built-in AutoCAD command names the add-in sends; the leading hyphen runs DWGUNITS at the command
 * line without its dialog.
 */
namespace Solar.Core.Constants
{
    public static class AcadCommandNames
    {
        public const string DwgUnits = "-DWGUNITS";
        public const string PLine = "PLINE";
        public const string Rectang = "RECTANG";
        public const string Circle = "CIRCLE";
    }
}
