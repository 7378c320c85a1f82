/*
 * One string constant per add-in command, grouped loosely by feature: layout building, radiance,
 * string mapping, cabling, electrical devices, roof modelling, instance editing, mounting
 * calculations, summaries, boundaries, units, civil drawing and ribbon navigation. Because these
 * are const, the compiler copies each string into every assembly that uses it at build time. A
 * changed value therefore reaches those assemblies only after they are rebuilt.
 */
namespace Solar.Core.Constants
{
    /// <summary>
    /// Names of the add-in's commands. A value is what gets typed or sent to AutoCAD, so renaming a
    /// value breaks menus, ribbon buttons and scripts that call the old name. Almost all values
    /// carry the Prirador_ prefix, which keeps them apart from built-in AutoCAD commands.
    /// </summary>
    public static class CommandNames
    {
        public const string GenerateVSLayers = "Prirador_GenerateVSLayers";

        public const string RackSettings = "Prirador_RackSettings";

        /// <summary>
        /// FenceFromEntity is its own command, not an option of Fence. The same pairing of a draw
        /// name and a FromEntity name recurs for layout boundaries, exclusion boundaries, trenches
        /// and civil fences.
        /// </summary>
        public const string Fence = "Prirador_Fence";
        public const string FenceFromEntity = "Prirador_FenceFromEntity"; 

        /// <summary>
        /// Layout and coordinate commands. BuildLayout has Single and EastWest forms further down,
        /// and the Rebuild3dParty pair mirrors them; each form is its own command string rather
        /// than an argument.
        /// </summary>
        public const string SetCoordinates = "Prirador_SetCoordinates";
        public const string ExportCoordinates = "Prirador_ExportCoordinates";
        public const string BuildLayout = "Prirador_BuildLayout";
        public const string RebuildLayout = "Prirador_RebuildLayout";
        public const string ConvertTo2D = "Prirador_ConvertTo2D";
        public const string ConvertTo3D = "Prirador_ConvertTo3D";
        /// <summary>
        /// Radiance commands. SensorGrid and SensorGridAuto map to values that carry a Radiance
        /// prefix, while ShadowDiagram has none. A search for the value text will therefore not
        /// always find the member under the same words.
        /// </summary>
        public const string SensorGrid = "Prirador_RadianceSensorGrid";
        public const string SensorGridAuto = "Prirador_RadianceSensorGridAuto";
        public const string RadianceRunSimulation = "Prirador_RadianceRunSimulation";
        public const string ShadowDiagram = "Prirador_ShadowDiagram";
        public const string RadianceThreshold = "Prirador_RadianceThreshold";
        public const string RadianceTransparency = "Prirador_RadianceTransparency";
        public const string RadianceDelete = "Prirador_RadianceDelete";
        public const string RadianceSettings = "Prirador_RadianceSettings";
        public const string NewSystemConfig = "Prirador_NewSystemConfig";
        public const string EdgeZone = "Prirador_EdgeZone";
        /// <summary>
        /// The member says KeepOutZones, but the value says ObstacleZones. Users type the value, so
        /// help text and scripts must use ObstacleZones.
        /// </summary>
        public const string KeepOutZones = "Prirador_ObstacleZones";
        public const string ModuleSetting = "Prirador_ModuleSetting";
        public const string BuildLayoutSingle = "Prirador_BuildLayoutSingle";
        public const string BuildLayoutEastWest = "Prirador_BuildLayoutEastWest";
        public const string Rebuild3dPartySingle = "Prirador_Rebuild3dPartySingle";
        public const string Rebuild3dPartyEastWest = "Prirador_Rebuild3dPartyEastWest";
        /// <summary>
        /// Tab commands. StringMappingContextTab drops the word Context from its value;
        /// CableCivilTab and MountingSystemTab further down follow the same Tab naming.
        /// </summary>
        public const string InverterSettingsTab = "Prirador_InverterSettingsTab";
        public const string SystemConfigTab = "Prirador_SystemConfigTab";
        public const string StringMappingContextTab = "Prirador_StringMappingTab";
        /// <summary>
        /// String editing commands. StringDelete, StringDeleteOnDrawing and StringDeleteAll are
        /// three distinct values, not one command with options.
        /// </summary>
        public const string StringDelete = "Prirador_StringDelete";
        public const string SwapPolarities = "Prirador_SwapPolarities";
        public const string StringCopy = "Prirador_StringCopy";
        public const string StringDeleteOnDrawing = "Prirador_StringDeleteOnDrawing";
        public const string StringDeleteAll = "Prirador_StringDeleteAll";
        public const string StringSwap = "Prirador_StringSwap";
        public const string StringChangeNumber = "Prirador_StringChangeNumber";
        public const string StringParameters = "Prirador_StringParameters";
        public const string MappingStringReset = "Prirador_MappingStringReset";
        public const string MappingStringLast = "Prirador_MappingStringLast";
        public const string UpdateTrayPaths = "Prirador_UpdateTrayPaths";
        public const string ConvertToTrayPath = "Prirador_ConvertToTrayPath";
        public const string ConvertToTrench = "Prirador_ConvertToTrench";
        
        /// <summary>
        /// The semi-automatic, automatic and manual mapping modes are separate commands; they share
        /// the MappingString prefix with MappingStringReset and MappingStringLast above.
        /// </summary>
        public const string MappingStringSemiAuto = "Prirador_MappingStringSemiAuto";
        public const string MappingStringAuto = "Prirador_MappingStringAuto";
        public const string MappingStringManual = "Prirador_MappingStringManual";
        public const string StringColorization = "Prirador_StringColorization";
        public const string VisualizeAllocation = "Prirador_VisualizeAllocation";
        public const string RotateViewByCompass = "Prirador_RotateViewByCompass";
        public const string RotateViewToWorld = "Prirador_RotateViewToWorld";
        public const string CableCivilTab = "Prirador_CableCivilTab";
        public const string MountingSystemTab = "Prirador_MountingSystemTab";
        public const string RouteCables = "Prirador_RouteCables";
        /// <summary>
        /// RouteCablesUI holds a space and has no prefix. At the AutoCAD command line a space ends
        /// input, so this value cannot be typed as a command. The UI suffix marks it as display
        /// text for RouteCables, and CableTraySetupUI, CableTrayDeleteUI and DCCablesUI follow the
        /// same pattern.
        /// </summary>
        public const string RouteCablesUI = "Route Cables";
        /// <summary>
        /// The value puts Delete first, unlike the member name. CableTrayDelete below follows the
        /// same order, with Prirador_Delete_CableTrays.
        /// </summary>
        public const string DCCalcRoutingsDelete = "Prirador_Delete_DCRoutings";
        public const string ExtractPolyline3d = "Prirador_ExtractPolyline3d";
        public const string CableCount = "Prirador_CableCount";
        public const string CableTraySetup = "Prirador_CableTraySetup";
        public const string CableTraySetupUI = "Generate Cable Trays";
        public const string CableTrayDelete = "Prirador_Delete_CableTrays";
        public const string CableTrayDeleteUI = "Delete Cable Trays";
        public const string ReLabelStrings = "Prirador_ReLabelStrings";
        public const string ChangeInterconnect = "Prirador_ChangeInterconnect";
        public const string ColorModuleByString = "Prirador_ColorModuleByString";
        public const string ColorModuleByInverter = "Prirador_ColorModuleByInverter";
        public const string ColorModuleByStringCombinerBox = "Prirador_ColorModuleByStringCombinerBox";
        public const string ColorStringByModules = "Prirador_ColorStringByModules";
        /// <summary>
        /// Each electrical device type has a plural command name followed by an Insert name.
        /// Inverters and string combiner boxes add an Insert name ending in Auto, while Y
        /// connectors end in Automatic. Code that builds these names from a shared suffix would
        /// miss one of them.
        /// </summary>
        public const string Transformers = "Prirador_Transformers";
        public const string LVCabinets = "Prirador_LVCabinets";
        public const string Inverters = "Prirador_Inverters";
        public const string StringCombinerBoxes = "Prirador_StringCombinerBoxes";
        public const string YConnectors = "Prirador_YConnectors";
        public const string InsertTransformers = "Prirador_InsertTransformers";
        public const string InsertLVCabinets = "Prirador_InsertLVCabinets";
        public const string InsertInverters = "Prirador_InsertInverters";
        public const string InsertInvertersAuto = "Prirador_InsertInvertersAuto";
        public const string InsertStringCombinerBoxes = "Prirador_InsertStringCombinerBoxes";
        public const string InsertStringCombinerBoxesAuto = "Prirador_InsertStringCombinerBoxesAuto";
        public const string InsertYConnectors = "Prirador_InsertYConnectors";
        public const string InsertYConnectorsAutomatic = "Prirador_InsertYConnectorsAutomatic";
        public const string LabelTagComposer = "Prirador_LabelTagComposer";
        public const string OmitModules = "Prirador_OmitModules";
        public const string ResetOmitModules = "Prirador_ResetOmitModules";
        public const string RoofModelling = "Prirador_RoofModelling";

        /// <summary>
        /// Roof modelling commands: outline shapes, slope entry in degrees or percent, parapet,
        /// ridge and gutter, then RoofBuild and RoofDiscard. RoofRectangle, RoofPolyline, RoofPath
        /// and RoofCircle are separate from the two outline commands.
        /// </summary>
        public const string RoofOutlinePolygon = "Prirador_RoofOutlinePolygon";
        public const string RoofOutlineRectangle = "Prirador_RoofOutlineRectangle";
        public const string SlopeModeDegree = "Prirador_SlopeModeDegree";
        public const string SlopeModePercent = "Prirador_SlopeModePercent";
        public const string NumberModules = "Prirador_NumberModules";
        public const string AddDrawingEntitiesToDatabase = "Prirador_AddDrawingEntitiesToDatabase";
        public const string RoofParapet = "Prirador_RoofParapet";
        public const string RoofRidge = "Prirador_RoofRidge";
        public const string RoofGutter = "Prirador_RoofGutter";
        public const string RoofSetSlopes = "Prirador_RoofSetSlopes";
        public const string RoofSetHeights = "Prirador_RoofSetHeights";
        public const string RoofBuild = "Prirador_RoofBuild";
        public const string RoofDiscard = "Prirador_RoofDiscard";
        public const string RoofSkylight = "Prirador_RoofSkylight";
        public const string RoofRectangle = "Prirador_RoofRectangle";
        public const string RoofPolyline = "Prirador_RoofPolyline";
        public const string RoofPath = "Prirador_RoofPath";
        public const string RoofCircle = "Prirador_RoofCircle";

        public const string CreateItemOfRoofFromPolylines = "Prirador_CreateItemOfRoofFromPolylines"; 
        /// <summary>
        /// The member is DCCables, but its value starts with Prirador_Calculate; DCCablesUI is its
        /// label text.
        /// </summary>
        public const string DCCables = "Prirador_CalculateDCCables";
        public const string DCCablesUI = "Calculate DC Cables";
        public const string ExportStringOverview = "Prirador_ExportStringOverview";
        public const string DataExtract = "Prirador_DataExtract";
        public const string CreateCustomBlock = "Prirador_CreateCustomBlock";
        public const string CrossSection = "Prirador_CrossSection";
        /// <summary>
        /// Copy, move and replace each exist for a single instance and for a grid, while
        /// DeleteInstance has no grid form.
        /// </summary>
        public const string CopyInstanceGrid = "Prirador_CopyInstanceGrid";
        public const string CopyInstance = "Prirador_CopyInstance";
        public const string MoveInstanceGrid = "Prirador_MoveInstanceGrid";
        public const string MoveInstance = "Prirador_MoveInstance";
        public const string DeleteInstance = "Prirador_DeleteInstance";
        public const string ReplaceInstance = "Prirador_ReplaceInstance";
        public const string ReplaceInstanceGrid = "Prirador_ReplaceInstanceGrid";
        public const string Numbering = "Prirador_Numbering";
        public const string AutoRoofBoundary = "Prirador_AutoRoofBoundary";
        public const string RecoverLayoutBoundary = "Prirador_RecoverLayoutBoundary";

        // Dilation commands
        public const string Dilatation = "Prirador_Dilatation";
        /// <summary>
        /// Both members and values spell the word Dilatation, and the Auto, Numbering and
        /// NumberingManual variants are each separate commands.
        /// </summary>
        public const string DilatationAuto = "Prirador_DilatationAuto";
        public const string DilatationNumbering = "Prirador_DilatationNumbering";
        public const string DilatationNumberingManual = "Prirador_DilatationNumberingManual";

        // System Configuration Palette
        public const string SystemConfigPalette = "Prirador_SystemConfigPalette";

        public const string CableTrayPath = "Prirador_CableTrayPath";
        public const string CableTrench = "Prirador_CableTrench";
        public const string TrenchFromEntity = "Prirador_TrenchFromEntity";

        /// <summary>
        /// The two hemisphere choices are two commands rather than one command with an argument.
        /// </summary>
        public const string HemisphereSouth = "Prirador_HemisphereSouth";
        public const string HemisphereNorth = "Prirador_HemisphereNorth";
        
        public const string CountSelection = "Prirador_CountSelection";
        public const string CreateGroup = "Prirador_CreateGroup";
        /// <summary>
        /// Compass commands. CompassSouthFacing and CompassNorthFacing drop the word Facing from
        /// their values, and the link commands below are grouped separately.
        /// </summary>
        public const string Compass = "Prirador_Compass";
        public const string CompassSouthFacing = "Prirador_CompassSouth";
        public const string CompassNorthFacing = "Prirador_CompassNorth";
        public const string CompassSettings = "Prirador_CompassSettings";

        public const string CompassLinkLayoutBoundary = "Prirador_CompassLinkLayoutBoundary";
        public const string CompassVisualizeLink = "Prirador_CompassVisualizeLink";
        public const string CompassVisualizeLinkRemove = "Prirador_CompassVisualizeLinkRemove";
        
        /// <summary>
        /// Export and mounting calculation commands. Each Calculate command has a palette command
        /// further down that carries the same system name.
        /// </summary>
        public const string ExportPVSyst = "Prirador_ExportPVSyst";
        public const string ExportPVSystPVC = "Prirador_ExportPVSystPVC";
        public const string CalculateTalnotia = "Prirador_CalculateTalnotia";
        public const string VisualizeTalnotiaBallastZones = "Prirador_VisualizeTalnotiaBallastZones";
        public const string CalculateEsdec = "Prirador_CalculateEsdec";
        public const string CalculatePanelClaw = "Prirador_CalculatePanelClaw";
        public const string CalculateCyvitiaPro = "Prirador_CalculateCyvitiaPro";
        public const string CalculateBlubase = "Prirador_CalculateBlubase";
        public const string BuildBlubaseMountingSystem = "Prirador_BuildBlubaseMountingSystem";
        public const string CalculateSunbeam = "Prirador_CalculateSunbeam";

        /// <summary>
        /// SummaryModulesPalette maps to SummaryPalettes, without Modules. SummaryRefresh comes
        /// after two commands unrelated to summaries.
        /// </summary>
        public const string SummaryModules = "Prirador_SummaryModules";
        public const string SummaryRacks = "Prirador_SummaryRacks";
        public const string SummaryAC = "Prirador_SummaryAC";
        public const string SummaryModulesPalette = "Prirador_SummaryPalettes";
        public const string PVArrayName = "Prirador_PVArrayName";
        public const string CopyBoundary = "Prirador_CopyBoundary";
        
        public const string SummaryRefresh = "Prirador_SummaryRefresh";

        /// <summary>
        /// Palette commands. Several members are spelled Pallete or Palletes, but every value is
        /// spelled Palettes, and the value spelling is the one users and scripts see.
        /// </summary>
        public const string Palletes = "Prirador_Palettes";
        public const string TalnotiaPallete = "Prirador_TalnotiaPalettes";
        public const string EsdecPallete = "Prirador_EsdecPalettes";
        public const string PanelClawPallete = "Prirador_PanelClawPalettes";
        public const string CyvitiaProPalette = "Prirador_CyvitiaProPalettes";
        public const string BlubasePallete = "Prirador_BlubasePalettes";
        public const string SunbeamPalette = "Prirador_SunbeamPalettes";
        /// <summary>
        /// Layout and exclusion boundaries each have a FromEntity form, while DeleteBoundary names
        /// neither kind.
        /// </summary>
        public const string LayoutBoundary = "Prirador_LayoutBoundary";
        public const string LayoutBoundaryFromEntity = "Prirador_LayoutBoundaryFromEntity";
        public const string ExclusionBoundary = "Prirador_ExclusionBoundary";
        public const string ExclusionBoundaryFromEntity = "Prirador_ExclusionBoundaryFromEntity";
        public const string DeleteBoundary = "Prirador_DeleteBoundary";
        public const string LayersConfiguration = "Prirador_LayersConfiguration";
        /// <summary>
        /// The value Prirador_Moduleblockupdate shares no word order with the member and runs in
        /// lower case after Module.
        /// </summary>
        public const string RegenerateModuleBlocks = "Prirador_Moduleblockupdate";

        public const string DisableXrefSelection = "Prirador_DisableXrefSelection";

        public const string ShareDatabase = "Prirador_ShareDatabase";

        public const string Ribbon = "Prirador_Ribbon";
        public const string ServiceAccount = "Prirador_ServiceAccount";
        public const string About = "Prirador_About";

        /// <summary>
        /// Six commands in all, one per drawing unit, rather than one command with a unit argument.
        /// </summary>
        public const string UnitsMillimeters = "Prirador_Units_Millimeters";
        public const string UnitsCentimeters = "Prirador_Units_Centimeters";
        public const string UnitsMeters = "Prirador_Units_Meters";
        public const string UnitsInches = "Prirador_Units_Inches";
        public const string UnitsFeet = "Prirador_Units_Feet";
        public const string UnitsYards = "Prirador_Units_Yards";

        public const string EnableDebugMode = "Prirador_EnableDebugMode";
        public const string ExportEntitiesToExcel = "Prirador_ExportEntitiesToExcel";

        public const string TreeConfiguration = "Prirador_TreeConfiguration";

        /// <summary>
        /// Civil drawing commands. CivilGateMan, CivilGateVehicle, CivilBollards and
        /// CivilUtilityPoles reuse member names from BlockNames, but these values are command
        /// strings, not block names.
        /// </summary>
        public const string CivilTopoSurvey = "Prirador_CivilTopoSurvey";
        public const string CivilTopoCivil = "Prirador_CivilTopoCivil";

        public const string CivilDrawRoad = "Prirador_CivilDrawRoad";
        public const string CivilConvertToRoad = "Prirador_CivilConvertToRoad";

        public const string CivilDrawFence = "Prirador_CivilDrawFence";
        public const string CivilDrawFenceFromEntity = "Prirador_CivilDrawFenceFromEntity"; 

        public const string CivilWetlandCulvert = "Prirador_CivilWetlandCulvert";
        public const string CivilWetlandSwales = "Prirador_CivilWetlandSwales";
        public const string CivilWetlandAprons = "Prirador_CivilWetlandAprons";
        public const string CivilWetlandBasin = "Prirador_CivilWetlandBasin";
        public const string CivilWetlandSiltfence = "Prirador_CivilWetlandSiltfence";

        public const string CivilTreeExisting = "Prirador_CivilTreeExisting";
        public const string CivilTreeProposed = "Prirador_CivilTreeProposed";
        public const string CivilTreeStumpRemoval = "Prirador_CivilTreeStumpRemoval";
        public const string CivilTreeRemoval = "Prirador_CivilTreeRemoval";
        public const string CivilTreeCut = "Prirador_CivilTreeCut";
        public const string CivilLoamRemoval = "Prirador_CivilLoamRemoval";
        public const string CivilVegetationRemoval = "Prirador_CivilVegetationRemoval";

        public const string CivilGateMan = "Prirador_CivilGateMan";
        public const string CivilGateVehicle = "Prirador_CivilGateVehicle";
        public const string CivilBollards = "Prirador_CivilBollards";
        public const string CivilUtilityPoles = "Prirador_CivilUtilityPoles";

        /// <summary>
        /// The value ends in lower-case _v2 while the member ends in V2; SolarSpeedImport carries
        /// no version suffix.
        /// </summary>
        public const string SolarSpeedExportV2 = "Prirador_SolarSpeedExport_v2";
        public const string SolarSpeedImport = "Prirador_SolarSpeedImport";  
        public const string RibbonClose = "Prirador_RibbonClose";
        /// <summary>
        /// Navigation commands. Transformers have only Prev and Next, while inverters and strings
        /// also have First and Last.
        /// </summary>
        public const string PrevTransformer = "Prirador_PrevTransformer";
        public const string NextTransformer = "Prirador_NextTransformer";
        public const string FirstInverter = "Prirador_FirstInverter";
        public const string PrevInverter = "Prirador_PrevInverter";
        public const string NextInverter = "Prirador_NextInverter";
        public const string LastInverter = "Prirador_LastInverter";
        public const string FirstString = "Prirador_FirstString";
        public const string PrevString = "Prirador_PrevString";
        public const string NextString = "Prirador_NextString";
        public const string LastString = "Prirador_LastString";
        /// <summary>
        /// String mapping controls follow: attachment side left or right, direction bottom or top,
        /// and top or bottom string selection, each as its own command.
        /// </summary>
        public const string LayerManager = "Prirador_LayerManager";
        public const string AttachmentSideLeft = "Prirador_AttachmentSideLeft";
        public const string AttachmentSideRight = "Prirador_AttachmentSideRight";
        public const string DirectionBottom = "Prirador_DirectionBottom";
        public const string DirectionTop = "Prirador_DirectionTop";
        public const string HighlightMapping = "Prirador_HighlightMapping";
        public const string AttachStringManual = "Prirador_AttachStringManual";
        public const string ColorizeMapping = "Prirador_ColorizeMapping";
        public const string TopStringSelect = "Prirador_TopStringSelect";
        public const string BottomStringSelect = "Prirador_BottomStringSelect";
        public const string VisualizeGroundClearance = "Prirador_VisualizeGroundClearance";
        public const string EraseColorization = "Prirador_EraseColorization";

        public const string GetDrawingVersion = "Prirador_GetDrawingVersion";
    }
}
