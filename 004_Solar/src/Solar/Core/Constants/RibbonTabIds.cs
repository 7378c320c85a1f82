/*
 * Holds constant string ids for ribbon tabs. The base id is Prirador, and each other id is that
 * same text followed by an underscore and a section suffix.
 */
using System.Diagnostics.CodeAnalysis;

namespace Solar.Core.Constants
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [SuppressMessage("Design", "CA1724:The type name conflicts in whole or in part with the namespace name")]
    public static class RibbonTabIds
    {
        //The ID of the main ribbon menu that gets loaded on SyraRel initialization
        public const string Prirador = "PRIRADOR";
        /// <summary>
        /// Being const, these values are copied into each referencing assembly at compile time, so
        /// a changed value takes effect only after those assemblies are rebuilt.
        /// </summary>
        public const string StringMapping = "PRIRADOR_STRING_MAPPING";
        public const string CableCivil = "PRIRADOR_CABLE_CIVIL";
        public const string RoofModelling = "PRIRADOR_ROOF_MODELLING";
        public const string SystemConfig = "PRIRADOR_SYSTEM_CONFIGURATION";
        public const string MountingSystem = "PRIRADOR_MOUNTING_SYSTEM";
    }
}
