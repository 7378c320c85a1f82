/*
 * Gathers the string constants the commands share: ribbon tab and panel names, command-line
 * messages, road hatch types, the default text style and font, group names and prompts. Most civil
 * names are taken from CivilEntityType, CommandNames, HatchPatterns and TextStyleNames, so
 * changing one there changes it here too.
 */
using Solar.Core.Constants;

namespace Solar.Core
{
    /// <summary>
    /// Names of ribbon tabs and panels, prompts and messages, and the road types. A panel that
    /// draws a civil entity is named by the entity's civil type, which is what the drawn entity is
    /// marked with.
    /// </summary>
    public static class AppConstants
    {
        public const string TabName_Bases = "Bases";
        public const string TabName_MappingString = "Mapping String";

        public const string PnName_CivilDrawFence = CivilEntityType.Fence;
        /// <summary>
        /// A plain name, not a civil type, unlike the fence panel above it.
        /// </summary>
        public const string PnName_CivilDrawFenceFromEntity = "Fence From Entity";
        public const string PnName_CivilLoamRemoval = CivilEntityType.LoamRemoval;
        public const string PnName_CivilVegetationRemoval = CivilEntityType.VegetationRemoval;
        public const string PnName_CivilBollards = CivilEntityType.Bollards;
        public const string PnName_CivilUtilityPoles = CivilEntityType.UtilityPoles;
        public const string PnName_CivilGateMan = CivilEntityType.GateMan;
        public const string PnName_CivilGateVehicle = CivilEntityType.GateVehicle;
        /// <summary>
        /// Road, Draw Road and Convert To Road are plain names; only the three surface panels below
        /// carry a civil type.
        /// </summary>
        public const string PnName_CivilRoad = "Road";
        public const string PnName_CivilDrawRoad = "Draw Road";
        public const string PnName_CivilConvertToRoad = "Convert To Road";
        public const string PnName_CivilRoadAsphalt = CivilEntityType.RoadAsphalt;
        public const string PnName_CivilRoadGravel = CivilEntityType.RoadGravel;
        public const string PnName_CivilRoadConcrete = CivilEntityType.RoadConcrete;
        public const string PnName_CableCount = "Cable Count";
        public const string PnName_ChangeInterconnect = "Change Interconnect";

        /// <summary>
        /// Each message begins with a newline, so every prompt starts on its own line of the
        /// command line; the polyline select and reject messages go together.
        /// </summary>
        public const string MsgCivilDrawFenceFromEntitySelect = "\nSelect a polyline to make a fence of: ";
        public const string MsgCivilDrawFenceFromEntityReject = "\nThe object is not a polyline.";
        public const string MsgDrawCivilLoamRemoval = "\nPoint of the loam removal area: ";
        public const string MsgDrawCivilVegetationRemoval = "\nPoint of the vegetation removal area: ";
        public const string MsgDrawCivilBollards = "\nInsertion point of the bollards: ";
        public const string MsgDrawCivilUtilityPolesBlock = "\nInsertion point of the utility pole: ";
        public const string MsgDrawCivilGateMan = "\nInsertion point of the man gate: ";
        public const string MsgDrawCivilGateVehicle = "\nInsertion point of the vehicle gate: ";
        public const string MsgSelectMappingString = "\nSelect mapping strings: ";

        /// <summary>
        /// A road type is the hatch pattern its surface is drawn with.
        /// </summary>
        public const string RoadGravelType = HatchPatterns.Gravel;
        /// <summary>
        /// Asphalt is drawn with the dots pattern, not with a pattern named for asphalt; gravel and
        /// concrete use patterns of their own names.
        /// </summary>
        public const string RoadAsphaltType = HatchPatterns.Dots;
        public const string RoadConcreteType = HatchPatterns.Concrete;
        /// <summary>
        /// The message for a road type that matches none of the three constants above.
        /// </summary>
        public const string ErrorWrongRoadType = "Unknown road type";

        /// <summary>
        /// The default text style takes its name from TextStyleNames, and its font is the Arial
        /// TrueType file.
        /// </summary>
        public const string TextStyleName_Default = TextStyleNames.Default;
        public const string TextFontFile_Default = "arial.ttf";

        /// <summary>
        /// The drawing's collection of annotation scales.
        /// </summary>
        public const string AnnotationScalesContext = "ACDB_ANNOTATIONSCALES";
    }

    /// <summary>
    /// Command names under the Prirador prefix; each is the same string as its CommandNames
    /// constant, so both name one command.
    /// </summary>
    public static class CivilCommandNames
    {
        public const string PriradorCivilTreeExisting = CommandNames.CivilTreeExisting;
        public const string PriradorCivilTreeProposed = CommandNames.CivilTreeProposed;
        public const string PriradorCivilTreeStumpRemoval = CommandNames.CivilTreeStumpRemoval;
        public const string PriradorCivilTreeRemoval = CommandNames.CivilTreeRemoval;
        public const string PriradorCivilTreeCut = CommandNames.CivilTreeCut;
        public const string PriradorCivilWetlandCulvert = CommandNames.CivilWetlandCulvert;
        public const string PriradorCivilWetlandSwales = CommandNames.CivilWetlandSwales;
        public const string PriradorCivilWetlandAprons = CommandNames.CivilWetlandAprons;
        public const string PriradorCivilWetlandBasin = CommandNames.CivilWetlandBasin;
        public const string PriradorCivilWetlandSiltfence = CommandNames.CivilWetlandSiltfence;
    }

    /// <summary>
    /// Groups the civil entities are gathered in.
    /// </summary>
    public static class CivilGroupNames
    {
        /// <summary>
        /// Trees and wetland entities have one group each; no group is named here for the other
        /// civil entities.
        /// </summary>
        public const string PriradorTrees = "Prirador_Trees";
        public const string PriradorCivilWetland = "Prirador_Civil_Wetland";
    }

    /// <summary>
    /// Named strings of the user interface.
    /// </summary>
    public static class Prompts
    {
        /// <summary>
        /// Prompts are read-only properties rather than constants, so they cannot be used where a
        /// constant is needed, such as a case label or an attribute argument.
        /// </summary>
        public static string SelectRackToResetModules => "\nSelect the racks whose omitted modules are restored: ";
        public static string SelectRacksOrModules => "\nSelect a rack or a module <done>: ";
        public static string SelectInstanceToCopy => "\nSelect the instance to copy: ";
        public static string SelectInstanceToReplace => "\nSelect the instance to replace: ";
        /// <summary>
        /// A grid is picked by two corners, the first and then the opposite one, in that order.
        /// </summary>
        public static string SelectGridFirstCorner => "\nFirst corner of the grid to replace: ";
        public static string SelectGridOppositeCorner => "\nOpposite corner: ";
        public static string SelectBoundaryToNumber => "\nSelect a layout boundary to number <done>: ";
        public static string SelectStartModule => "\nSelect the module the string starts at: ";
    }
}
