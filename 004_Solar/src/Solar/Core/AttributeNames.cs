/*
 * Central set of string constants named as attribute keys for solar, civil, bill-of-materials,
 * report, build, parapet, compass and cable data. Each const value is copied into every
 * referencing assembly at compile time, so changing one means rebuilding those callers. The struct
 * has no instance fields, so members are reached only through the type name. No two constants
 * share the same string value.
 */
namespace Solar.Core;

public struct AttributeNames
{
    public const string SolarEntityType = "SolarEntityType";
    public const string CivilEntityType = "CivilEntityType";
    public const string SolarBoundaryId = "SolarBoundaryId";
    public const string RooftopBuildSettings = "RooftopBuildSettings";
    public const string ShadowAngle = "ShadowAngle";
    public const string TiltAngle = "TiltAngle";
    public const string RowPitch = "RowPitch";
    public const string Index = "Index";
    public const string SolutionType = "SolutionType";
    public const string ModuleOrientation = "ModuleOrientation";
    public const string CompassInstanceId = "CompassInstanceId";
    public const string RoofHOverride = "RoofHOverride";
    public const string ParapetHOverride = "ParapetHOverride";
    public const string GapBetweenBottom = "GapBetweenBottom";
    public const string EsdecBoM = "EsdecBoM";
    /// <summary>
    /// The string is CPXBoM, not the member name, and only the string value takes part in any
    /// comparison.
    /// </summary>
    public const string PanelClawBoM = "CPXBoM";
    /// <summary>
    /// Casing is part of the value: these use Bom while Esdec, SolarStell and Blubase use BoM, and
    /// ordinal string comparisons treat the two spellings as different.
    /// </summary>
    public const string TalnotiaBillOfMaterials = "TalnotiaBom";
    public const string TalnotiaBillOfMaterialsSummary = "TalnotiaBomSummary";
    public const string CyvitiaProHeightOverride = "CyvitiaProHeightOverride";
    /// <summary>
    /// The value is the bare BillOfMaterials, and its report key below is the bare
    /// BillOfMaterialsReport, unlike the vendor-prefixed values around it.
    /// </summary>
    public const string CyvitiaProBillOfMaterials = "BillOfMaterials";
    public const string CyvitiaProPlusBillOfMaterials = "CyvitiaProPlusBom";
    public const string SolarStellBoM = "SolarStellBoM";
    public const string BillOfMaterialsReportSolarStell = "BillOfMaterialsReportSolarStell";
    public const string SolarStellProjectEWSystem = "SolarStellProjectEWSystem";
    public const string BlubaseBoM = "BlubaseBoM";
    public const string BlubaseProjectEWSystem = "BlubaseProjectEWSystem";
    public const string SunbeamBillOfMaterials = "SunbeamBom";
    public const string SunbeamBallastPlan = "SunbeamBallastPlan";
    public const string SunbeamMetrics = "SunbeamMetrics";

    #region Report
    /// <summary>
    /// Report keys are distinct from the bill-of-materials key of the same vendor, for example
    /// EsdecBoM versus EsdecBillOfMaterialsReport.
    /// </summary>
    public const string EsdecBillOfMaterialsReport = "EsdecBillOfMaterialsReport";
    public const string PanelClawBillOfMaterialsReport = "CPXBillOfMaterialsReport";
    public const string TalnotiaBillOfMaterialsReportFull = "TalnotiaBomReportFull";
    public const string TalnotiaBillOfMaterialsReport = "TalnotiaBomReport";
    public const string CyvitiaProBillOfMaterialsReport = "BillOfMaterialsReport";
    public const string BillOfMaterialsReportBlubase = "BillOfMaterialsReportBlubase";
    public const string SunbeamReport = "SunbeamBomReport";
    #endregion
    #region BuildData
    /// <summary>
    /// Several values here and below, such as BuildFacingOption, SolutionType, CompassAzimuthType,
    /// CableTrayType and CableRoutingType, are spelled exactly like enum types of this namespace;
    /// the link is only plain string equality.
    /// </summary>
    public const string ModuleType = "ModuleType";
    public const string ModuleBrand = "ModuleBrand";
    
    public const string ModulePower = "ModulePower";
    public const string SolarBoundaryOwnerId = "SolarBoundaryOwnerId";

    public const string RackOmittedModules = "RackOmittedModules";
    public const string RackHighlightModules = "RackHighlightModules";
    public const string RackHighlightModulesByColor = "RackHighlightModulesByColor";
    public const string RackHighlightColorEntireRack = "RackHighlightColorEntireRack";

    public const string RackGroupModules = "RackGroupModules";
    public const string RackGroupName = "RackGroupName";
    public const string SolarRackId = "SolarRackId";
    public const string RackInstanceOwnerId = "RackInstanceOwnerId";
    public const string ModuleInstanceOwnerId = "ModuleInstanceOwnderId";
    public const string SolarModuleId = "SolarModuleId";
    public const string InverterId = "InverterId";
    public const string SerializableInfo = "SerializableInfo";
    public const string OffsetBetweenModules = "OffsetBetweenModules";
    public const string BuildFacingOption = "BuildFacingOption";
    public const string VerticalStacking = "VerticalStacking";
    public const string VerticalStackingSpacing = "VerticalStackingSpacing";
    public const string SummaryTableBuildSettings = "SummaryTableBuildSettings";
    public const string InstanceId = "InstanceId";
    public const string OwnerId = "OwnerId";
    #endregion

    public const string SimulationMode = "SimulationMode";
    public const string ParapetWidth = "ParapetWidth";
    public const string ParapetIsSloped = "ParapetIsSloped";
    public const string ParapetIsOutsideOfRoofOutline = "ParapetIsOutsideOfRoofOutline";
    public const string OriginalColor = "OriginalColor";
    public const string GroupName = "GroupName";
    public const string CompassAzimuthType = "CompassAzimuthType";

    public const string CompassFaceDirection = "CompassFaceDirection";

    public const string CrossSectionId = "CrossSectionId";

    public const string CableTrayType = "CableTrayType";
    public const string TrayName = "TrayName";
    public const string PolarityType = "PolarityType";
    public const string CableRoutingType = "CableRoutingType";
    public const string CableId = "CableId";
    
    /// <summary>
    /// This is the only value with underscores, Z_Height_Unrounded, so it cannot be rebuilt from
    /// the member name.
    /// </summary>
    public const string ZHeightUnrounded = "Z_Height_Unrounded";
}
