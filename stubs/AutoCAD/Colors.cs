// Stand-in for the CAD colour type (Autodesk.AutoCAD.Colors): a colour taken from the layer or the
// block, given by its colour index, or given as red, green and blue.
using Newtonsoft.Json;

namespace Autodesk.AutoCAD.Colors
{
    public enum ColorMethod
    {
        ByLayer,
        ByBlock,
        ByColor,
        ByAci,
    }

    [JsonObject(MemberSerialization.OptIn)]
    public sealed class Color
    {
        [JsonProperty("Method")]
        private ColorMethod method;

        [JsonProperty("Index")]
        private short index;

        [JsonProperty("Rgb", NullValueHandling = NullValueHandling.Ignore)]
        private byte[] rgb;

        internal static Color ByLayer => FromColorIndex(ColorMethod.ByLayer, 256);

        public bool IsByLayer => method == ColorMethod.ByLayer;

        public bool IsByBlock => method == ColorMethod.ByBlock;

        /// <summary>
        /// A colour made from an index, whatever method it was given with.
        /// </summary>
        public bool IsByAci => !IsByLayer && !IsByBlock && rgb == null;

        public short ColorIndex => index;

        public byte Red => rgb?[0] ?? 0;

        public byte Green => rgb?[1] ?? 0;

        public byte Blue => rgb?[2] ?? 0;

        public static Color FromColorIndex(ColorMethod colorMethod, short colorIndex)
        {
            return new Color { method = colorMethod, index = colorIndex };
        }

        public static Color FromRgb(byte red, byte green, byte blue)
        {
            return new Color { method = ColorMethod.ByColor, index = -1, rgb = new[] { red, green, blue } };
        }
    }
}
