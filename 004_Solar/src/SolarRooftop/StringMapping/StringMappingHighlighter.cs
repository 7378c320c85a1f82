using Autodesk.AutoCAD.ApplicationServices;

namespace SolarRooftop.StringMapping
{
    /// <summary>
    /// Whether the strings mapped on the drawing are shown highlighted.
    /// </summary>
    public static class StringMappingHighlighter
    {
        public static bool IsHighlighted { get; private set; }

        public static void Highlight(Document doc, bool highlight)
        {
            IsHighlighted = highlight;
            doc.Editor.Regen();
        }
    }
}
