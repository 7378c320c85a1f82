/*
 * Builds AutoCAD colours through IndexableColor and ToAcadColor, so by layer and index colours
 * match what that extension makes.
 */
using Autodesk.AutoCAD.Colors;
using Solar.Core.Extensions;
using Solar.Standalone.GlobalTypes.Colors;

namespace Solar.Core
{
    public static class AcadColors
    {
        public static Color ByLayer => IndexableColor.ByLayer.ToAcadColor();

        public static Color FromIndex(Aci index)
        {
            return IndexableColor.FromIndex(index).ToAcadColor();
        }
    }
}
