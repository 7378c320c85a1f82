/*
 * Defines the string names of civil entity kinds and gives two lookups over them: a human-readable
 * label for some kinds, and the 3D counterpart of the 2D road and fence kinds. Both lookups switch
 * on literal strings that repeat the constant values, so a renamed constant must be changed in the
 * matching case too.
 */
namespace Solar.Core
{
    /// <summary>
    /// Holds only constants and static methods, so there is no instance state to set up.
    /// </summary>
    public struct CivilEntityType
    {
        public const string RoadGravel = "Road Gravel";
        public const string RoadGravel3D = "Road Gravel 3D";
        public const string RoadAsphalt = "Road Asphalt";
        public const string RoadAsphalt3D = "Road Asphalt 3D";
        public const string RoadConcrete = "Road Concrete";
        public const string RoadConcrete3D = "Road Concrete 3D";
        public const string RoadCenterline = "Road Centerline";
        public const string RoadCenterline3D = "Road Centerline 3D";

        public const string Fence = "Fence";
        public const string Fence3D = "Fence 3D";

        /// <summary>
        /// The topo kinds, Bollards, and every road and fence kind have no case in GetDisplayName,
        /// so they display as their raw value, such as "TopoSurvey".
        /// </summary>
        public const string TopoSurvey = "TopoSurvey";
        public const string TopoCivil = "TopoCivil";

        // Wetland types
        public const string WetlandCulvert = "WetlandCulvert";
        public const string WetlandSwales = "WetlandSwales";
        public const string WetlandAprons = "WetlandAprons";
        public const string WetlandBasin = "WetlandBasin";
        public const string WetlandSiltfence = "WetlandSiltfence";

        public const string TreeExisting = "TreeExisting";
        public const string TreeProposed = "TreeProposed";
        public const string TreeStumpRemoval = "TreeStumpRemoval";
        public const string TreeRemoval = "TreeRemoval";
        public const string TreeCut = "TreeCut";
        public const string LoamRemoval = "LoamRemoval";
        public const string VegetationRemoval = "VegetationRemoval";

        public const string GateMan = "GateMan";
        public const string GateVehicle = "GateVehicle";
        public const string Bollards = "Bollards";
        public const string UtilityPoles = "UtilityPoles";

        /// <summary>
        /// Matches the exact, case-sensitive value, so "WetlandBasin" gives "Sediment trap /
        /// basin", while "wetlandbasin" and unknown values fall through to the default unchanged.
        /// </summary>
        public static string GetDisplayName(string civilType)
        {
            switch (civilType)
            {
                // Wetland types
                case "WetlandCulvert": return "Culvert with wingwalls";
                case "WetlandSwales": return "Swale";
                case "WetlandAprons": return "End protection (riprap) / scour apron";
                case "WetlandBasin": return "Sediment trap / basin";
                case "WetlandSiltfence": return "Silt fence";

                // Trees
                case "TreeExisting":      return "Existing tree";
                case "TreeProposed":      return "Proposed tree";
                case "TreeStumpRemoval":  return "Stump removal";
                case "TreeRemoval":       return "Tree removal";
                case "TreeCut":           return "Tree cut";
                case "LoamRemoval":       return "Loam removal";
                case "VegetationRemoval": return "Vegetation removal";

                // Gates and poles
                case "GateMan":       return "Man gate";
                case "GateVehicle":   return "Vehicle gate";
                case "UtilityPoles":  return "Utility Poles";

                // Unmatched input comes back as given; a null input reaches this branch and
                // returns null.
                default: return civilType;
            }
        }

        /// <summary>
        /// Only the five 2D kinds below are mapped. Every other value returns null, including the
        /// 3D kinds themselves and null, so "Road Asphalt" gives "Road Asphalt 3D" but "Road
        /// Asphalt 3D" gives null.
        /// </summary>
        public static string GetType3D(string civilType)
        {
            switch (civilType)
            {
                case "Fence": return "Fence 3D";
                case "Road Gravel": return "Road Gravel 3D";
                case "Road Asphalt": return "Road Asphalt 3D";
                case "Road Concrete": return "Road Concrete 3D";
                case "Road Centerline": return "Road Centerline 3D";
                default: return null;
            }
        }
    }
}
