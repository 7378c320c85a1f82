/*
 * Converts colours both ways between IndexableColor and the AutoCAD Color, checking by layer, then
 * by block, then index, and treating the rest as RGB, so a colour converted there and back keeps
 * its kind.
 */
using Autodesk.AutoCAD.Colors;
using Solar.Standalone.GlobalTypes.Colors;

namespace Solar.Core.Extensions
{
    public static class ColorExtensions
    {
        /// <summary>
        /// By layer, by block and index colours keep their kind; any other colour is given as red,
        /// green and blue.
        /// </summary>
        public static Color ToAcadColor(this IndexableColor color)
        {
            if (color.IsByLayer)
            {
                // By layer and by block pair their colour method with the matching Aci value as
                // the index.
                return Color.FromColorIndex(ColorMethod.ByLayer, (short)Aci.ByLayer);
            }

            if (color.IsByBlock)
            {
                return Color.FromColorIndex(ColorMethod.ByBlock, (short)Aci.ByBlock);
            }

            if (color.IsByIndex)
            {
                return Color.FromColorIndex(ColorMethod.ByAci, (short)color.Index);
            }

            var rgb = color.AsColor();
            return Color.FromRgb(rgb.R, rgb.G, rgb.B);
        }

        public static IndexableColor ToIndexableColor(this Color color)
        {
            if (color.IsByLayer)
            {
                return IndexableColor.ByLayer;
            }

            if (color.IsByBlock)
            {
                return IndexableColor.ByBlock;
            }

            // An ACI colour keeps its index, e.g. index 1 comes back as FromIndex((Aci)1); any
            // other colour keeps its red, green and blue.
            return color.IsByAci
                ? IndexableColor.FromIndex((Aci)color.ColorIndex)
                : IndexableColor.FromRgb(color.Red, color.Green, color.Blue);
        }
    }
}
