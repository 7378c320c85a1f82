using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Solar.Core
{
    public enum FeatureName
    {
        CivilPlantingExisting,
        CivilPlantingProposed,
        CivilPlantingStumpRemoval,
        CivilPlantingRemoval,
        CivilPlantingCut,
        CivilWetlands,
        CivilWetlandFences,
        CivilWetlandBasin
    }

    /// <summary>
    /// The features as the usage server names them.
    /// </summary>
    public static class FeatureRemote
    {
        public static class Options
        {
            public enum Feature
            {
                StringMappingManual,
                StringMappingSemiAuto,
                StringMappingAuto
            }
        }
    }

    /// <summary>
    /// Records which feature the user started. Features are named by their ribbon tab and panel;
    /// when no name is given, the calling command's method names it.
    /// </summary>
    public static class FeatureUsage
    {
        public static void OnFeatureUsed(FeatureName feature)
        {
            OnFeatureUsed(null, null, feature.ToString());
        }

        public static void OnFeatureUsed(FeatureRemote.Options.Feature feature)
        {
            OnFeatureUsed(null, null, feature.ToString());
        }

        /// <param name="fromCommandLine">the feature has no ribbon button and was typed</param>
        public static void OnFeatureUsed(string tab = null, string panel = null, string feature = null, bool fromCommandLine = false,
            [CallerMemberName] string caller = null)
        {
            var name = string.Join("/", new[] { tab, panel, feature }.Where(n => !string.IsNullOrEmpty(n)));
            Trace.WriteLine("Feature used: " + (name.Length > 0 ? name : caller) + (fromCommandLine ? " (command line)" : ""));
        }
    }
}
