/*
 * Names text styles as string constants. Most values share one prefix, while RadianceDefault and
 * CrossSectionLeaders do not.
 */
namespace Solar.Core.Constants
{
    /// <summary>
    /// Constants for the text style names
    /// </summary>
    public static class TextStyleNames
    {
        public const string Numbering = "Syrarel_Numbering";
        public const string Default = "Syrarel_Default";
        /// <summary>
        /// CableCountLeader has the same value as Default, so both name one text style.
        /// </summary>
        public const string CableCountLeader = "Syrarel_Default";
        public const string PVArrayName = "Syrarel_PVArrayName";
        public const string SummaryTable = "Syrarel_SummaryTable";
        public const string AnnotativeDimension = "Syrarel_AnnotativeDimension";
        public const string RadianceDefault = "SolarRadiance Default";
        public const string CrossSectionLeaders = "Cross_Section_Leaders";
    }
}
