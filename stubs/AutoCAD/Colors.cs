// Stand-in for the CAD colour type (Autodesk.AutoCAD.Colors): a colour taken from the layer or
// given by its colour index.
using Newtonsoft.Json;

namespace Autodesk.AutoCAD.Colors
{
    public enum ColorMethod
    {
        ByLayer,
        ByColor,
    }

    [JsonObject(MemberSerialization.OptIn)]
    public sealed class Color
    {
        [JsonProperty("Method")]
        private ColorMethod method;

        [JsonProperty("Index")]
        private short index;

        internal static Color ByLayer => FromColorIndex(ColorMethod.ByLayer, 256);

        public bool IsByLayer => method == ColorMethod.ByLayer;

        public short ColorIndex => index;

        public static Color FromColorIndex(ColorMethod colorMethod, short colorIndex)
        {
            return new Color { method = colorMethod, index = colorIndex };
        }
    }
}
