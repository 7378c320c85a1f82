/*
 * Named color index values stored as short: -1 is invalid, 0 and 256 are the by-block and by-layer
 * settings, and the rest pick palette entries from 1 to 255.
 */
using System.Windows;

namespace Solar.Standalone.GlobalTypes.Colors
{
    // ReSharper disable once InconsistentNaming
    public enum Aci : short
    {
        /// <summary>
        /// Sits below zero, so it cannot clash with any index.
        /// </summary>
        Invalid = -1,
        ByBlock = 0,
        /// <summary>
        /// Lies above the 1 to 255 palette range.
        /// </summary>
        ByLayer = 256,
        Red = 1,
        Yellow = 2,
        Green = 3,
        Cyan = 4,
        Blue = 5,
        Magenta = 6,
        WhiteBlack = 7,
        Gray = 8,
        LightGray = 9,
        CedarWood = 24,
        Orange = 30,
        DarkBrown = 32,
        MoroccoBrown = 36,
        Sandle = 37,
        YellowOrange = 40,
        Gold = 42,
        Limeade = 62,
        LightGreen = 70,
        /// <summary>
        /// Numeric order differs from declaration order here (67 after 70, and 104 and 112 later),
        /// and a cast from an unlisted short yields an unnamed value.
        /// </summary>
        DarkOliveGreen = 67,
        DarkGreen = 94,
        EvergladeGreen = 107,
        LightBlue = 120,
        DarkTurquoise = 137,
        CeruleanBlue = 140,
        FunGreen = 104,
        OrientBlue = 143,
        Seawave = 144,
        AzureBlue = 150,
        EndeavourBlue = 152,
        CongressBlue = 154,
        DarkBlue = 172,
        Purple = 190,
        DarkPurple = 207,
        DarkPink = 112,
        Eggplant = 214,
        Pink = 221,
        ShadedPink = 223,
        Rose = 230,
        AcuaMarine = 231,
        FireRed = 240,
        DarkRed = 244,
        Black = 250,
        BlackGray = 251,
        DarkGray = 252,
        White = 255
    }
}
