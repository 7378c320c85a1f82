/*
 * Hatch pattern names. Member names describe the drawn material or use, and the values are pattern
 * names; for example, TreeCut maps to an ISO line pattern and Angled to ANSI31. SOLID gives a
 * solid fill rather than lines.
 */
namespace Solar.Core.Constants
{
    public static class HatchPatterns
    {
        public const string Concrete = "AR-CONC";
        public const string Dots = "DOTS";
        public const string Gravel = "GRAVEL";
        public const string Trans = "TRANS";
        public const string Flexible = "FLEX";
        public const string GostGlass = "GOST_GLASS";
        public const string Swamp = "SWAMP";
        public const string Hex = "HEX";
        public const string Cross = "CROSS";
        public const string TreeCut = "ACAD_ISO07W100";
        public const string Clay = "CLAY";
        public const string Grass = "GRASS";
        public const string Angled = "ANSI31";
        public const string Solid = "SOLID"; 
    }
}
