using System.Runtime.CompilerServices;

namespace Solar.Version
{
    /// <summary>
    /// CommitNumber and BranchName have no setter or initializer here, so they stay null unless
    /// something driven by NotifyMapSource fills them in.
    /// </summary>
    public static class VersionInfo
    {
        // ReSharper disable once UnusedMember.Global
        public const string SolarVersionString = "1.11.4.0";

        // ReSharper disable InconsistentNaming

        // ReSharper disable once UnassignedGetOnlyAutoProperty
        // ReSharper disable once Unused
        [NotifyMapSource]
        public static string CommitNumber { get; }

        // ReSharper disable once UnassignedGetOnlyAutoProperty
        // ReSharper disable once Unused
        [NotifyMapSource]
        public static string BranchName { get; }

        // ReSharper restore InconsistentNaming
    }

}
