/*
 * Holds the user-facing message strings for layout, cabling, licensing and update features as
 * static members of a static partial class. Most entries start with a code such as INFO0.0, ERR0.x
 * or WARNING, followed by text segments separated by '||'. A few return bare sentences or
 * token-like names. Members declared with => rebuild their string on every read, so text built
 * from drawing units or Environment.NewLine reflects the state at call time. Parameterised methods
 * splice caller data into the text. Some compose other members or call DrawingUnitsManager and the
 * licensing Activator for unit names and status descriptions.
 */
using Cryptlex;
using Geo.Geometry;
using Solar.Core.LicenseSystem.Cryptlex;
using Solar.Plugin;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Net;
using Activator = Solar.Core.LicenseSystem.Cryptlex.Activator;

namespace Solar.Core
{
    public static partial class ErrorMessages
    {
        /// <summary>
        /// Declared as a static readonly field instead of an expression-bodied property, so the
        /// string is assigned once when the type is initialised and every read returns that same
        /// instance. The =&gt; members below evaluate their expression on each access, which
        /// matters only where the expression reads changing state such as current drawing units.
        /// </summary>
        public static readonly string NotAllowedToUseSinglePanelOfEastWestSystem = "INFO0.0||Not allowed to use SinglePanel of EastWestSystem||";

        /// <summary>
        /// Carries the INFO1.0 code instead of the INFO0.0 used by most entries. The only other
        /// INFO1.0 member is SelectLayerNameForTranslate, so these two differ from the rest in
        /// their leading segment.
        /// </summary>
        public static string NoDrawingOpened => "INFO1.0||No drawing is opened||";

        public static string AlreadyPlaced => "INFO0.0||Device was placed already||";

        /// <summary>
        /// Uses the non-numeric code ERR_DEV_SEL in the leading segment. The wording covers both a
        /// null argument and a null selection, so one string serves both situations.
        /// </summary>
        public static string ArgumentNULL => "ERR_DEV_SEL||Argument is null or the selection is null||";

        public static string AttachedRackRemoved => "INFO0.0||Attached Rack of the module was removed||";

        public static string BottomGapLowerZero => "INFO0.0||Bottom Gap is lower than zero||";

        public static string BoundariesNotSelected => "INFO0.0||Boundaries are not selected||";

        public static string BusyData => "INFO0.0||Data are busy. Please check the command window for more information.||";

        public static string YConnectorAdded => "";

        public static string CablesNotRouted => "INFO0.0||Cables have not been routed yet||";

        /// <summary>
        /// Uses a numbered ERR0.x code instead of INFO0.0 but keeps the same '||'-separated shape.
        /// The numbered ERR codes in this class run from ERR0.1 to ERR0.9, plus ERR1.0.
        /// </summary>
        public static string DCCablesNotCalculated => "ERR0.3||DC cables need to be calculated in order to set necessary Cable trays.||";

        public static string CableTrayPathsTrenchesNotFound => "INFO0.0||No cable tray paths with arithmetic block reference BL_Cable_Tray_Trench found. Please select the cable tray blocks manually.||";

        public static string CableTypeNotSelected => "INFO0.0||No cable type selected||";

        /// <summary>
        /// This entry and the three after it return a bare sentence with no leading code and no
        /// '||' separators, unlike the coded entries around them.
        /// </summary>
        public static string CantSetSlope => "It is not possible to change rack slope settings, since the garden has more than one rack type.";

        public static string CombinerAdded => "Combiner boxes were added";

        public static string ConnectionOfDifferentSolutions => "This type of connection is not allowed! Detecting connection between cells of different solutions!";

        public static string ConnectionOfSameBlock => "This type of connection is not allowed! Two different cells cannot be placed at exactly same place!";

        public static string ConnectionOfSameModule => "This type of connection is not allowed! Detecting connection in the same module!";

        public static string CountNotEqualStringsModules => "INFO0.0||Count of strings(modules) is not equal||";

        public static string CreateLayerNameForTranslate => "INFO0.0||NO LAYERNAME TO TRANSLATE, PLEASE CREATE||";

        public static string EdgeZoneEmpty => "INFO0.0||Edge Zone is empty. No modules to place.||";

        public static string EsdecBallastPositionNotRecognized => "INFO0.0||ESDEC ballast position was empty or was not detected properly. Ballast blocks may be wrong and will need to be profile edited manually. Place ballasts on a mounting area before calculating layout to avoid this.||";

        public static string EmptyCentralTemplate => "INFO0.0||Empty CentralConnectionLines Template applied||";

        public static string EmptyDecentralTemplate => "INFO0.0||Empty DecentralConnectionLines Template applied||";

        public static string FixedRowPitchLowerZero => "INFO0.0||RowPitch (or FixedRowPitch if set) is lower than zero.||";

        public static string FixedRowPitchTooLow => "INFO0.0||FixedRowPitch is too low||";

        public static string GroupStringsOnDrawing => "INFO0.0||String grouping is necessary to place cable calculation.||";

        public static string GutterNegativeHeight => "INFO0.0||Gutter height is negative.||";

        public static string GutterZeroHeight => "INFO0.0||Gutter height is zero.||";

        public static string HorizontalModuleSpacingZero => "INFO0.0||HorizontalModuleSpacing is zero so layout cannot be calculated.||";

        public static string InterconnectionRoofOnly => "INFO0.0||Interconnection is available only for rooftop||";

        public static string InvalidAnnualIlluminanceProf => "INFO0.0||Not valid annual illuminance profile is not valid||";

        public static string InvalidDatabaseFile => "INFO0.0||Database file not found||";

        public static string InvalidMail => "INFO0.0||Invalid mail address||";

        public static string InvalidParameters => "INFO0.0||Invalid parameters||";

        public static string InvalidParapetHeight => "INFO0.0||Invalid parapet height.||";

        /// <summary>
        /// Interpolates roofHeight with default double formatting under the current culture, so the
        /// decimal separator follows the locale, then adds units after a space. Unlike
        /// InvalidParapetHeight, the result has no closing '||'. Example: 1.5 and "m" end the text
        /// with "roof height which is 1.5 m." under a dot-decimal culture.
        /// </summary>
        public static string InvalidParapetHeightTooLow(double roofHeight, string units) => $"INFO0.0||Invalid parapet height. Parapet height is lower than roof height which is {roofHeight} {units}.";

        public static string InvalidParapetWidth => "INFO0.0||Invalid parapet width. Value is higher than max module length.||";

        public static string InvalidPowerValue => "INFO0.0||Invalid power value||";

        /// <summary>
        /// Same code and text as NoInvertersDetected further down, so either member yields an
        /// identical string.
        /// </summary>
        public static string InvertersNotFound => "ERR0.5||No block inverters found. Please select inverters manually.||";

        public static string LayoutBoundaryAreaNoCalc => "INFO0.0||The area of layout boundry could not be calculated||";

        public static string LayoutNotValid => "INFO0.0||Cells do not fit layout||";

        public static string LayoutsNotFound => "INFO0.0||No set layout was found||";

        public static string LayoutStartPoint => "INFO0.0||LayoutStart point cannot be specified||";

        public static string LockSlopeModeNeeded => "INFO0.0||If you want set rack slope, turn on LockSlope mode||";

        public static string MaterialNotSetInSettings => "ERR0.6||Material not set in Electrical Circuits > Cable Trays > Cable Tray Material.||";

        public static string MaxDCPowerNotSet => "INFO0.0||Max DC power of the block inverter was not properly set. Please set real value||";

        public static string MaxRackRotationAngle90 => "INFO0.0||Maximum rack rotation angle cannot be above 90 degrees.||";

        public static string MaxRackRotationAngleZero => "INFO0.0||Maximum rack rotation angle cannot be zero.||";

        public static string TrackersMultipleRacksSameSideAlignmentAndSupplementationNotSupported => "INFO0.0||Trackers with multiple racks, racks on the same side, alignment and supplementation is not supported||";

        public static string MinDCPowerMoreThanMax => "INFO0.0||Minimum DC Power cannot be greater or equal to Maximum DC Power||";

        public static string MinDCPowerNotSet => "INFO0.0||Min DC power of the block inverter was not properly set. Please set real value||";

        public static string ModulesNotSelected => "INFO0.0||Modules are not selected||";

        public static string ModulesNotWithinOneBoundary => "INFO0.0||Selected modules are not within one LBoundary||";

        public static string ModuleSpacingZero => "INFO0.0||Module spacing cannot be zero||";

        public static string ModulesTypesDiffer => "INFO0.0||All modules must be from the same model if metal roof mounting type set as single with rivet.||";

        public static string ModulesTypeWrong => "INFO0.0||Selected module is not valid||";

        /// <summary>
        /// Returns a bare token equal to the member name, with no code or separators. NoActivation
        /// and NoAutoMappingForGroup follow the same token-like style.
        /// </summary>
        public static string MustSelectModule => "MustSelectModule";

        public static string NoActivation => "NoActivation";

        public static string NoCableName => "INFO0.0||Could not recognize any cable types. Please set cable names following the cable properties information.";

        public static string NoCableTrayPathsForDCInput => "ERR0.4||No cable tray paths found for one or more inverters. DC calculations will not work. Please select or add cable tray blocks.||";

        public static string NoCableTrayPathsTrenchesDetected => "INFO0.0||No cable tray paths / trenches could be detected. Please ensure that the cable tray blocks with the category BL_Cable_Tray_Trench are placed in the scene or select the blocks manually.";

        public static string NoCompany => "INFO0.0||No company name||";

        public static string NoEPWtoWEA => "INFO0.0||There is not specified weather system, check the filename of EPW as well as WEA files||";

        public static string NoFolder => "INFO0.0||No folder||";

        public static string NoGroups => "ERR0.2||No wiring groups assigned. Please configure wiring groups after planning layout.||";

        public static string NoInterconnectionLines => "INFO0.0||No interconnection Lines||";

        public static string NoInverter => "INFO0.0||No inverters||";

        public static string NoInvertersDetected => "ERR0.5||No block inverters found. Please select inverters manually.||";

        public static string NoLayoutBoundaries => "INFO0.0||No layout boundaries||";

        public static string NoMaterial => "INFO0.0||No material||";

        public static string NoModulesFilenamePostfix => "INFO0.0||No modules filename postfix||";

        public static string NoModulesInDrawing => "INFO0.0||Modules are not placed in the drawing";

        public static string NoModulesInBoundary => "INFO0.0||There is no module in the selected layout boundaries.";

        public static string NoMultiYConnectorsAdd => "INFO0.0||No multistring y-connectors to add||";

        public static string NoMultiStringAdd => "INFO0.0||No multistring to add||";

        public static string NoDilatation => "INFO0.0||Dilation not set in Electrical Circuits > Cable Trays > Dilation (%)||";

        public static string NoRoofSelected => "INFO0.0||No roof selected||";

        public static string NoRoofSurface => "INFO0.0||No roof surface cannot be detected||";

        /// <summary>
        /// The C# escapes produce visible text containing "(\w+):Polarity" with literal quotes and
        /// a single backslash. NoPolaritiesDetectedYConnector repeats the same text under INFO0.0
        /// instead of ERR0.8.
        /// </summary>
        public static string NoPolaritiesDetected => "ERR0.8||No polarities detected; Please use regexp: \"(\\w+):Polarity\" Function – Set Polarity||";

        public static string NoPolaritiesDetectedYConnector => "INFO0.0||No polarities detected; Please use regexp: \"(\\w+):Polarity\" Function – Set Polarity||";

        public static string NoRidgesGutters => "INFO0.0||Cannot layout the module when no ridges, gutters or parapets are defined.||";

        public static string NoSavedSettings => "INFO0.0||No saved settings||";

        public static string NoSelection => "INFO0.0||Not selected or wrong selection||";

        public static string NoSettings => "INFO0.0||Device have no project settings. Please, run function Import Config For Search By Specific Devices||";

        public static string RemoveStandardSettings => "INFO0.0||DCInput cables cannot be used with standard settings - Use a uniform rack instead||";

        public static string NoStringsDetected => "INFO0.0||No strings detected||";

        /// <summary>
        /// Plain concatenation: the + operator treats a null deviceName as an empty string, so the
        /// call does not throw and the message ends after the colon and space. No closing '||' is
        /// appended.
        /// </summary>
        public static string NoDeviceInConfig(string deviceName)
        {
            return "INFO0.0||No config information found for device: " + deviceName;
        }

        public static string AllDevicesAlreadyPlaced(string deviceName)
        {
            // StringBuilder.Append ignores a null string. A null deviceName therefore yields
            // "INFO0.0||All  were placed already||" with two adjacent spaces rather than an
            // exception.
            StringBuilder customMessage = new StringBuilder();
            customMessage.Append("INFO0.0||All ");
            customMessage.Append(deviceName);
            customMessage.Append(" were placed already||");
            return customMessage.ToString();
        }

        public static string NoSurfaceFilenamePostfix => "INFO0.0||No surface filename postfix||";

        public static string NotAllStringsInTray => "INFO0.0||Not all strings columns are not in cable tray path||";

        public static string NotEnoughPolarities => "INFO0.0||There are not enought polarities to calculate assignment order||";

        public static string NotEnoughPolaritiesEW => "INFO0.0||There are not enought polarities to order positive and negative strings";

        public static string NoTerrain => "INFO0.0||There is no terrain; Please check your setup!||";

        public static string NoTerrainAcad => "INFO0.0||Terrain has not been created||";

        public static string NotImplementedForGround => "INFO0.0||Not implemented for ground yet||";

        public static string NoTransformer => "INFO0.0||No transformer found. Please select European transformer manually.||";

        public static string NoLVCabinet => "INFO0.0||No lv cabinet found. Please select lv cabinet manually.||";

        public static string NoYConnector => "INFO0.0||No y-connectors||";

        public static string NoStringCombinerBox => "INFO0.0||No string combine boxes||";

        public static string InvalidTransformerCount => "INFO0.0||Invalid transformer count||";

        public static string InvalidLVCabinetCount => "INFO0.0||Invalid LV-cabinets count||";

        public static string InvalidInverterCount => "INFO0.0||Invalid inverters count||";

        public static string InvalidMppCount => "INFO0.0||Invalid MPP count||";

        public static string InvalidStringCombinerBoxCount => "INFO0.0||Invalid string combiner boxes count||";

        public static string InvalidInputCount => "INFO0.0||Invalid input count||";

        public static string InvalidYConnectorCount => "INFO0.0||Invalid Y-connector count||";

        public static string InvalidModulesCount => "INFO0.0||Invalid module count of the string Y-connectors||";

        public static string NoModuleSelectedSunbeamSupraPreset => "INFO0.0||You have selected Suorce Sunbeam Supra Preset, please make sure that you have selected a module, otherwise no racks will be generated.";

        /// <summary>
        /// Chooses between a fixed count and a range. When ModuleCountPerString is non-zero it is
        /// shown alone; otherwise the minimum and maximum are joined by " - ". Example:
        /// ModuleCountPerString 0, MinModuleCountPerString 8 and MaxModuleCountPerString 12 give "8
        /// - 12", while ModuleCountPerString 10 gives "10". All numbers use the invariant culture,
        /// so output does not vary by locale. A null device throws on the first property read.
        /// </summary>
        public static string InvalidModulesCountMPP(MPPTracker device)
        {
            string moduleCountPerString = device.ModuleCountPerString != 0
                ? device.ModuleCountPerString.ToString(CultureInfo.InvariantCulture)
                : device.MinModuleCountPerString.ToString(CultureInfo.InvariantCulture) + " - " + device.MaxModuleCountPerString.ToString(CultureInfo.InvariantCulture);

            // A line break follows the first sentence and no closing '||' is added, so the "Set
            // Modules count" line stays in the same segment as the opening sentence.
            return ("INFO0.0||Invalid module count of the MPP-Tracker" +
                    Environment.NewLine +
                    "Set Modules count per String : " +
                    moduleCountPerString +
                    " if not one string MPP");
        }

        public static string OnlyOneString => "INFO0.0||Layouting works only with one string||";

        public static string NoWeatherFile => "INFO0.0||No weather file||";

        public static string NoWiringGroups => "INFO0.0||No Wiring Groups Have Been Defined.||";

        /// <summary>
        /// Holds composite-format placeholders: the layer goes in {0} and the position in {1} when
        /// passed to string.Format. Reading the property without formatting leaves the braces in
        /// the output.
        /// </summary>
        public static string ObstacleSelfIntersection_LayerS0_PositionS1 => "INFO0.0||Obstacle self intersection! Layer: {0}; Position: {1} ||";

        public static string PolaritiesNotFound => "INFO0.0||No polarities found||";

        public static string ProcessAborted => "INFO0.0||Process aborted||";

        public static string RackTypesFound => "INFO0.0||Racks found, but no mapping set in project parameters||";

        public static string RecoveryLayoutFailed => "INFO0.0||LAYOUT RECOVERY FAILED, see communication window, check if every step went well, every item (rack) which you need to layout must be visible||";

        public static string RidgeNegativeHeight => "INFO0.0||Ridge height is negative.||";

        public static string RidgeZeroHeight => "INFO0.0||Ridge height is zero.||";

        public static string RoofOutlinesNotFound => "INFO0.0||LBoundary and roof outlines not found||";

        public static string RoofsNotFound => "INFO0.0||Roofs not found||";

        public static string CableRoutingsInvalidSummary => "INFO0.0||Cost summary is not valid||";

        public static string CableRoutingsInvalidCableTray => "INFO0.0||Cable Tray paths are not properly cabled!||";

        public static string CableRoutingsInvalidCableCalc => "INFO0.0||Cable Calculation Outputs are not valid!||";

        public static string CableRoutingsInvalidStringOverview => "INFO0.0||String Overview data are invalid!||";

        public static string SaveDrawingBeforeXREF => "INFO0.0||Drawings in X-REF in drawings that are not saved.||";

        public static string SavedSettingsNotFound => "INFO0.0||Cannot display saved settings. No settings are saved||";

        public static string SelectionNull => "INFO0.0||Selection was null||";

        public static string InvalidBasicWindVelocityPressure => "INFO0.0||Invalid basic wind pressure velocity||";

        public static string SelectLayerNameForTranslate => "INFO1.0||PLEASE PUT UPDATED LAYER NAME TO TRANSLATE DIALOG||";

        public static string SelectLayoutBoundary => "INFO0.0||Select at least one boundary||";

        public static string SelectRack => "INFO0.0||Select Rack is missing||";

        public static string SetPVArrayNames => "INFO0.0||PVArray needs to be recalculated or PVArray names should be set manually. Could not get PVArraySets||";

        public static string PVArrayNamesReserved => "ERR0.1||The panel array layout from PVSyst is not allowed. Please edit out '.', '(', ')' and ',' from panel array names to proceed||";

        public static string SFPequalsMFP => "INFO0.0||SFP and MFP are equal. To use only SFP, switch off the MFP, and vice versa.||";

        public static string ShadowAngle90 => "INFO0.0||Shadow angle cannot be above 90 degrees.||";

        public static string ShadowAngleRangeInvalid => "INFO0.0||Shadow angle cannot but between 15 and 90 degrees.||";

        public static string ShadowAngleZero => "INFO0.0||Shadow angle cannot be zero.||";

        public static string ShadowNotCalc => "INFO0.0||Shadow cannot be calculated||";

        public static string SingleStringModeOnly => "INFO0.0||For placing in single String only||";

        public static string StringAdded => "INFO0.0||String was added||";

        public static string StringAlreadyExists => "INFO0.0||This string already exists||";

        public static string StringModuleQuantityError => "INFO0.0||String cannot be placed. Module quatity is equal or lower zero.||";

        public static string StringNotFound => "INFO0.0||It is not possible to level through arithmetic. The string parameters can´t be found.||";

        public static string StringNotFoundInConfig => "INFO0.0||String wasn't found in config||";

        public static string StringNotFoundSystemConfig => "INFO0.0||The string was not found in the system configuration||";

        public static string StringNotInDrawing => "INFO0.0||This string is not in drawing space||";

        public static string StringsNotFound => "INFO0.0||Strings not found||";

        public static string StringsNotFoundInDrawing => "INFO0.0||Strings not found in drawing||";

        public static string TopGapLowerZero => "INFO0.0||Top Gap is lower than zero||";

        // TRACKERS
        public static string GroupedTrackerGenerationFailed =>
            "INFO0.0||GroupedTracker generation failed due to one or more issues with validating the inputs; Please see further error messages for more information||";

        /// <summary>
        /// Two interpolated strings joined with +. The first ends with Environment.NewLine, so the
        /// second sentence starts on a new line, and the final '||' closes the whole message. The
        /// second string has no holes, so its $ changes nothing.
        /// </summary>
        public static string NumberingDifferentSolutionTypesError =>
            $"INFO0.0||PV Systems of types 'Single Module' and 'Multi Module' are indivually numbered in PV Design Modells{Environment.NewLine}" +
            $"Only Files of the same type can be concatenated.||";

        /// <summary>
        /// Evaluated on every read. ConvertMMRounded is called with 10 and the current drawing
        /// units, and the unit name from DrawingUnitsManager is appended with no space between
        /// number and unit. The text therefore follows any change of drawing units between reads.
        /// Reading the property requires DrawingUnitsManager.Instance to be usable at that moment.
        /// </summary>
        public static string CyvitiaProHorizontalSpacingError =>
            "INFO0.0||Jumps between trackers of same type within same row should be at least " +
            Solar.Standalone.VSUnitsconverter.ConvertMMRounded(10, DrawingUnitsManager.CurrentUnits).ToString() +
            DrawingUnitsManager.Instance.GetUnitName(DrawingUnitsManager.CurrentUnits) +
            "||";

        public static string RemoteServerError => "INFO0.0||Could not contact the remote server||";

        public static string RemoteServerFullPdf => "INFO0.0||Remote server could not create the full pdf||";

        public static string RemoteServerBomPdf => "INFO0.0||Remote server could not create the BOM pdf||";

        public static string ESGBallastServerError => "INFO0.0||Internal Server Error||";

        public static string FallbackServerDetails => "INFO0.0||Req.URL=fallback||";

        /// <summary>
        /// Composed from three other members, with WarningPostFix between the first two. Each part
        /// is a complete coded message, so the result contains the INFO0.0 code twice: once from
        /// ESGBallastServerError and once from FallbackServerDetails.
        /// </summary>
        public static string ESGFallBackInternalServerError => $"{ESGBallastServerError}{WarningPostFix}{FallbackServerDetails}";

        public static string VerticalModuleSpacingZero => "INFO0.0||VerticalModuleSpacing is zero so layout cannot be calculated.||";

        public static string ViewportActivateOrModelspace => "INFO0.0||Active viewport must be selected or drawing must be in model space to place||";

        public static string ZeroTiltAngle => "INFO0.0||Tilt angle cannot be zero.||";

        public static string TiltAngleTooBig => "INFO0.0||Check modules setting. Tilt angle is greater than 60°||";

        /// <summary>
        /// Builds a multi-line report of boundaries that hold more than one mounting system; no
        /// code prefix is added. Example: {"B1": ["A", "C"], "B2": ["A"]} keeps only B1. The result
        /// is the header followed on the same line by "'B1': A, C", then the closing instruction on
        /// the next line.
        /// </summary>
        public static string MultipleMountingBOMInBoundary(Dictionary<string, List<string>> mountingsystemsByBoundary)
        {
            // The constructor seeds the header without a trailing newline, so the first boundary
            // line continues directly after the header text.
            StringBuilder sb = new StringBuilder("Task cancelled; More than one mounting system structure detected in boundaries ");
            // The parameter is reassigned to a filtered copy made by ToDictionary, so the caller's
            // dictionary is left unchanged. Entries with zero or one system are dropped, and a
            // null list value would throw on Count. An input with no qualifying entries gives just
            // the header and the closing sentence.
            mountingsystemsByBoundary =
                mountingsystemsByBoundary.Where(a => a.Value.Count > 1).ToDictionary(a => a.Key, a => a.Value);
            foreach (KeyValuePair<string, List<string>> boundary in mountingsystemsByBoundary)
            {
                string boundaryPath = boundary.Key;
                List<string> mountingsystems = boundary.Value;
                sb.AppendLine("'" + boundaryPath + "': " + string.Join<string>(", ", mountingsystems));
            }

            // AppendLine leaves a trailing newline at the end of the returned string.
            sb.AppendLine("Please draw separate boundaries for each mounting system region to identify unique mounting systems that can be assigned to layouts.");
            return sb.ToString();
        }

        public static string CannotGetBom => "INFO0.0||Cannot get BOM run function on pro version||";

        public static string CannotGetReport => "INFO0.0||Cannot get report key pire points run function on pro version||";

        public static string CannotGetBomSummary => "INFO0.0||Cannot get BOM summary run function on pro version||";

        public static string ChangeLayoutBoundary => "INFO0.0||Runnig a layout with changed boundary";

        public static string ModulesAndRacksCombination => "INFO0.0||It is not allowed to use single rack and single module; Use at least double module or double rack||";

        public static string NotPossibleToCreateSuchEdgeZone => "INFO0.0||It is not possible to create such Edge Zone; it is to small||";

        public static string NotPositiveRowGap => "INFO0.0||It is not possible to layout such setup. Row Gap is not positive || ";

        public static string ObstacleTypeNotSelected => "INFO0.0||Obstacle type is not selected||";

        public static string NotRoofForObstacle => "INFO0.0||Select roof surface before Add obstacle||";

        public static string DifferentCompassAngles => "INFO0.0||Compass angle of each studied boundary needs to be the same to setup the inclined raceways||";

        public static string OnlyMetricUnitsAllowed => "ERR0.9||Only metric unit system allowed for import of spt-files.||";

        /// <summary>
        /// All three arguments are interpolated as given; null values become empty text rather than
        /// causing an exception.
        /// </summary>
        public static string CannotFindConnectionBetweenError(string from, string to, string at)
        {
            return
                $"INFO0.0||Cannot find modules connection in string; did not find connection between {from} and {to} at {at}||";
        }

        public static string CantParseNumber(string text)
        {
            return "Can't parse number in " + text;
        }

        public static string DupLayoutID(string layoutBoundId)
        {
            // Plain concatenation with no separator between the text and layoutBoundId, and no
            // closing '||'.
            return "INFO0.0||Duplicity in layout boundary id, c value" + layoutBoundId;
        }


        public static string DuplicateCellError(string cellName, string cellDescription)
        {
            return $"INFO0.0||More than one cell with name: {cellName}; Description: {cellDescription}";
        }

        /// <summary>
        /// Returns bare text without a code or '||' separators.
        /// </summary>
        public static string DupName(string name)
        {
            return "Duplicity in the identifier " + name;
        }

        public static string DupRackName(string rackName)
        {
            return "INFO0.0||Duplicate rack name: '" + rackName + "'||";
        }

        public static string FolderDoesNotExist(string folderPath)
        {
            return "folder does not exist: " + folderPath;
        }

        public static string InvalidFormatAtRow(int rowIdx)
        {
            // rowIdx is formatted by ToString() under the current culture and inserted exactly as
            // passed, with no offset applied.
            return "INFO0.0||Invalid format at row: " + rowIdx.ToString();
        }

        public static string InvalidMaxLvl(int maximumDisplayLevel)
        {
            return "INFO0.0||Invalid max lvl text: " + maximumDisplayLevel.ToString();
        }

        public static string InvalidPolygonAtLayer(string layerName)
        {
            return "INFO0.0||Invalid polygon at layer: " + layerName;
        }

        public static string InvalidPolylineAtLayer(string layerName)
        {
            return "INFO0.0||Invalid polyline at layer: " + layerName;
        }

        /// <summary>
        /// The text is only "Check " followed by name, without a closing '||'.
        /// </summary>
        public static string MaxCablesZero(string name)
        {
            return "INFO0.0||Check " + name;
        }

        /// <summary>
        /// length is passed in as already formatted text and is appended as it is.
        /// </summary>
        public static string MinRackLengthForQuantity(string length)
        {
            return "INFO0.0||MinSingleRackLengthForSingleQuantity is lower than minimum length(singleModuleQuantity * ModuleDimension * ModuleSpacing + 2 * RackEdgeDistance) of selected module: " + length;
        }

        public static string MinRowPitch(string depth)
        {
            // double.TryParse here parses under the current culture. On success the value is
            // rounded to four decimals and re-emitted with the invariant culture; on failure depth
            // is kept verbatim. Example: "2.123456" under a dot-decimal culture becomes "2.1235".
            if (double.TryParse(depth, out double d))
            {
                depth = Math.Round(d, 4).ToString(CultureInfo.InvariantCulture);
            }

            // The unit name from DrawingUnitsManager follows the number with no space. The minimum
            // value sits after the second '||', outside the opening segment.
            return "INFO0.0||RowPitch is bellow minimum|| Minimum Row Pitch is " + depth +
                   DrawingUnitsManager.Instance.GetUnitName(DrawingUnitsManager.CurrentUnits);
        }

        public static string ModuleDimensionZero(string moduleName, string dimensionName)
        {
            // Carries no code prefix. dimensionName leads the sentence, so its capitalisation
            // comes from the caller.
            return dimensionName + " was not set for module: '" + moduleName + "'";
        }

        public static string ModuleDuplicate(string moduleName)
        {
            return "INFO0.0||Duplicate module name: '" + moduleName + "'||";
        }

        public static string ModuleLengthZero(string moduleName)
        {
            return "INFO0.0||Module length was not set for module: '" + moduleName + "'";
        }

        public static string ModuleThicknessZero(string moduleName)
        {
            // Carries no code prefix, unlike ModuleLengthZero and ModuleWidthZero, which start
            // with INFO0.0.
            return "Module thickness was not set for module" + " " + moduleName + "'";
        }

        public static string ModuleWidthZero(string moduleName)
        {
            return "INFO0.0||Module width was not set for module '" + moduleName + "'";
        }

        public static string MPPTrackerNumber(int trackersCount)
        {
            // The message ends with the count itself; nothing follows the number.
            return "INFO0.0||There must be exactly " + trackersCount.ToString();
        }

        public static string NoAutoMappingForGroup(string displayName)
        {
            return "NoAutoMappingForGroup: " + displayName;
        }

        public static string NoBinDirectory(string binDirectory)
        {
            // The entered path follows the last '||' right after the colon, with no space.
            // NoOutDirectory builds the same shape.
            return "INFO0.0||There is no bin directory||Entered path:" + binDirectory;
        }

        public static string NoModule(string rackName)
        {
            return "INFO0.0||No modules attached to rack: '" + rackName + "'";
        }

        public static string NoOutDirectory(string outDirectory)
        {
            return "INFO0.0||There is no output directory||Entered path:" + outDirectory;
        }

        public static string NoString(string type)
        {
            // type is appended after the final '||', so it forms the last segment on its own.
            return "INFO0.0||String not found || Do not know what to do||" + type;
        }

        public static string NumberOfInputs(int numberOfInputs)
        {
            // The entered value is included in the text; the method itself does not check
            // numberOfInputs.
            return "INFO0.0||Number of inputs must be greater than zero || Entered number of inputs: " +
                   numberOfInputs.ToString();
        }

        public static string RackDepthZero(string rackName)
        {
            return "INFO0.0||Rack depth was not set for rack: '" + rackName + "'";
        }

        public static string RackEdgeDistanceZero(string rackName)
        {
            return "INFO0.0||Rack edge distance in most cases must be greater than zero: '" + rackName + "'";
        }

        public static string RackLengthZero(string rackName)
        {
            return "INFO0.0||Rack length was not set for rack: '" + rackName + "'";
        }

        public static string WeatherFileNotFound(string weatherFile)
        {
            return "INFO0.0||File " + weatherFile;
        }

        public static string ZeroHeight(string name)
        {
            // name sits between "Check " and " height!". ZeroLength and ZeroWidth build the same
            // shape with "length" and "width".
            return "INFO0.0||Check "+ name + " height!";
        }

        public static string ZeroLength(string name)
        {
            return "INFO0.0||Check " + name + " length!";
        }

        public static string ZeroWidth(string name)
        {
            return "INFO0.0||Check " + name + " width!";
        }

        public static string BadRequest(HttpStatusCode code)
        {
            // Casting to int gives the numeric status and the enum's ToString gives its name,
            // joined by WarningPostFix. Example: HttpStatusCode.NotFound gives
            // "INFO0.0||StatusCode = 404", then WarningPostFix, then "NotFound". A value with no
            // named member prints its number in both places.
            return "INFO0.0||StatusCode = " + ((int)code).ToString() + WarningPostFix + code.ToString();
        }

        public static string DuplicateItemFound(string type, bool removed, int count)
        {
            // The header ends with a line break, so the count and detail text start on their own
            // line.
            string errorMessage =
                "INFO0.0||Duplicate " + type + " entries found" + Environment.NewLine;

            // A count of zero or less is treated as unknown and shown as "TwoOrMore"; a positive
            // count is printed with the invariant culture.
            string countString = count > 0 ? count.ToString(CultureInfo.InvariantCulture) : "TwoOrMore";
            // removed selects between reporting a completed removal and asking the user to remove
            // entries. Example: type "inverter", removed true and count 3 give the header, a new
            // line, then "3", WarningPostFix and "inverter has/have been removed||".
            if (removed)
            {
                errorMessage +=
                    countString + WarningPostFix + type + " has/have been removed||";
            }
            else
            {
                // In this branch a positive count is followed by a space, while the unknown case
                // puts WarningPostFix before the type. Two line breaks separate the request from
                // the detail line.
                errorMessage +=
                    @"Please remove" + Environment.NewLine + Environment.NewLine +
                    countString + (count > 0 ? " " : WarningPostFix) + type + @" not needed for optimization||";
            }

            return errorMessage;
        }

        public static string TooMuchModules(int maxCount)
        {
            // Overload resolution picks this version for int arguments and the kWp version for
            // double arguments. Only this one formats its number as an integer count.
            return "INFO0.0||We support up to " + maxCount.ToString() + " modules only||";
        }

        public static string TooMuchModules(double maxKwp)
        {
            // The double is formatted with the current culture, so the decimal separator follows
            // the locale.
            return "INFO0.0||We support up to " + maxKwp.ToString() + " kWp only||";
        }

        public static string RoofSizeExceedsLimits(double maxValue)
            => string.Format("INFO0.0||The roof size exceeds maximum permitted size limit of {0}m||", maxValue);

        public static string BoundaryDeleteNotAllItems(Dictionary<string, int> items)
        {
            // The header ends with two line breaks, leaving a blank line before the list of
            // skipped items.
            string warningMessage =
                "INFO0.0||The following items were skipped when deleting the boundary." + Environment.NewLine +
                Environment.NewLine;

            // Only entries with a positive count are listed, one key per line, and the counts
            // themselves are not shown. An empty or all-zero dictionary returns just the header
            // and the blank line. A null dictionary throws in Where.
            foreach (KeyValuePair<string, int> pair in items.Where(a => a.Value > 0))
            {
                warningMessage +=
                    pair.Key +
                    Environment.NewLine;
            }

            return warningMessage;
        }

        public static string ReplacedMissingHeightMarkers =>
            "INFO0.0||Some triangle tracker racks were replaced as they were missing height markers." + Environment.NewLine +
            "Please run the garden layout calculator again.||";

        public static string ParapetBroken =>
            "INFO0.0||A parapet item was sliced in half by some edge zone logic." + Environment.NewLine +
            "Please create a new outline for this parapet||";

        public static string RowPitchNotFound =>
            "INFO0.0||RowPitch could not be found.||";

        public static string OffsetBetweenModulesNotFound =>
            "INFO0.0||Offset between modules was not properly found.||";

        public static string BufferFailed => "INFO0.0||Cannot buffer rack||";

        /// <summary>
        /// height is inserted unrounded, while trunk length and top width are rounded to two
        /// places. The total shown is topWidth plus trunkLength, not the height argument. Example:
        /// topWidth 3.456 and trunkLength 2.1 print a top width of 3.46, a trunk length of 2.1 and
        /// a total of 5.56.
        /// </summary>
        public static string InvalidTreeDimensions(double height, double trunkLength, double topWidth) => $"INFO0.0||The height of all the parameters combined, exceed max input height of {height}, at a width of {Math.Round(topWidth, 2)}|| || Trunk length: {Math.Round(trunkLength, 2)}m; Top width: {Math.Round(topWidth, 2)} m; Total height: {Math.Round(topWidth + trunkLength, 2)}m ";

        /// <summary>
        /// Coordinates are interpolated with default formatting, so precision and decimal separator
        /// follow the property type and the current culture.
        /// </summary>
        public static string RebuildRackOverlap(Vertex position) => $"INFO0.0||Rebuilding the rack intersected at: X: {position.X}; Y: {position.Y}; Z: {position.Z}. Unable to rebuild. Original rack remains the same||";

        #region License

        /// <summary>
        /// Messages in the License region cover licence checks, trials, activation, login and
        /// updates.
        /// </summary>
        public static string TimeTampered => "INFO0.0||Time tampering detected||";

        /// <summary>
        /// info follows " / " inside the same segment, before the closing '||'. EmailNotSet and
        /// CouldNotCheckLicense share this shape.
        /// </summary>
        public static string IdleChecker(string info) => $"INFO0.0||You do not have access due to IdleChecker. / {info}||";

        public static string EmailNotSet(string info) => $"INFO0.0||Email not set. / {info}||";

        public static string NoAccess => "INFO0.0||Account doesn't have access to this product||";

        public static string NoAccessAdmin => "INFO0.0||Account doesn't have access to this product || Please contact your admin||";

        public static string ActivationsLimitReached => "INFO0.0||Activations limit reached||";

        public static string Suspended => "INFO0.0||Your account has been suspended||";

        public static string CouldNotCheckLicense(string info) => $"INFO0.0||Could not check license. / {info}||";

        /// <summary>
        /// Same " / " shape, but without a closing '||'. CanNotDeactivateLicenseLimitReached
        /// supplies its own '||' inside info to split the text.
        /// </summary>
        public static string CanNotDeactivateLicense(string info) => $"INFO0.0||Could not deactivate license. / {info}";

        /// <summary>
        /// Extends info before delegating: info, then '||', two line breaks and the note, all
        /// placed after " / ". Example: info "E" yields "INFO0.0||Could not deactivate license. /
        /// E||", a blank line, then the note.
        /// </summary>
        public static string CanNotDeactivateLicenseLimitReached(string info) => CanNotDeactivateLicense(info + "||" + Environment.NewLine + Environment.NewLine +
                                                                                                         "When submitting an order, currently activated devices will count as activated independent of activating during an order.");

        /// <summary>
        /// Each optional argument adds a fragment only when it differs from its default: null for
        /// the strings and the exception, -1 for statuscode. Fragments are appended in a fixed
        /// order: info, licence key, status text, exception. Example: info "offline" and licensekey
        /// "K1", with no status or exception, give "INFO0.0||No valid license found. - offline /
        /// K1||".
        /// </summary>
        public static string LicenseNotActivated(string info = null, string licensekey = null, int statuscode = -1, LexActivatorException exception = null)
        {
            string infotxt = string.Empty;
            if (info != null)
                infotxt = " - " + info;
            string codetxt = string.Empty;
            if (statuscode != -1)
                codetxt = "||" + Activator.InterpretStatus(statuscode);
            string exceptiontext = string.Empty;
            if (exception != null)
                exceptiontext = string.Format(" Exception [Message: {0}, Code: {1}]", exception.Message, exception.Code);
            string licensekeytxt = string.Empty;
            if (licensekey != null)
                licensekeytxt = " / " + licensekey;
            return $"INFO0.0||No valid license found." +
                   infotxt + licensekeytxt + codetxt + exceptiontext + "||";
        }

        /// <summary>
        /// The status text follows "|| " and is not closed with '||'. OfflineActivationFailed and
        /// UpdateException build the same shape from InterpretStatus.
        /// </summary>
        public static string InvalidLicense(int statuscode) => $"INFO0.0||Invalid license || {Activator.InterpretStatus(statuscode)}";

        /// <summary>
        /// maxLogins fills the {0} placeholder via string.Format under the current culture.
        /// </summary>
        public static string LoginLimitReached(uint maxLogins) =>
            string.Format("INFO0.0||Max logins with no license reached (max: {0} || When initially downloading the software onto a network, only one workstation may initially login to check the email as verified and create a trial. The remaining workstations must login after the first's trial checkout.",
                maxLogins);

        public static string CanNotReactivate => "INFO0.0||You can only reactivate sites you used before||";

        public static string OfflineActivationKeyNeeded => "INFO0.0||Offline activation key needed||";

        public static string OfflineActivationFilePathNeeded => "INFO0.0||Offline activation file path needed||";

        public static string OfflineActivationFailed(int statuscode) => $"INFO0.0||Offline activation failed. || {Activator.InterpretStatus(statuscode)}";

        /// <summary>
        /// Concatenation yields the same "INFO0.0||" prefix as the other entries; the line breaks
        /// then split the explanation across lines within one segment.
        /// </summary>
        public static string LoginNotForTrials => "INFO0.0" + "||" +
                                                  "You already have a valid license." + Environment.NewLine +
                                                  "You cannot get a trial license" + Environment.NewLine +
                                                  Environment.NewLine + "If you think this is an error please contact support.";

        public static string TrialRevoked => "INFO0.0||Your trial has been revoked||";

        public static string TrialEnded => "INFO0.0||Trial expired||";

        public static string TrialActive => "INFO0.0||Trial already activated|| Please verify your email and login.";

        public static string TrialAlreadyHaveLicense => "INFO0.0||Trial initialized but complete payment before before activating the trial.";

        public static string TrialCannotDeactivate => "INFO0.0" + "||" +
                                                      "You cannot deactivate a trial license, because Time Tampering would be detected on the next login." + Environment.NewLine +
                                                      Environment.NewLine + "If you want to deactivate a trial you need to wait until it expires.";

        public static string EmailNotVerified => "INFO0.0||Please verify your email, before logging in.";

        public static string EmailNotRegistered => "INFO0.0||You need to register an email before obtaining a trial or license.";

        public static string EmailAlreadyActivated => "INFO0.0||Email already activated||" +
                                                      Environment.NewLine + "Please ask your admin for a license, to be added on your account.";

        public static string TrialExpired => "INFO0.0||Expired||" +
                                             Environment.NewLine + "If you purchased these components, please visit Manage Products/Licenses and 'Submit' the order for counting on usage of your licenses.";

        public static string DifferentEmailForTrial(string originalEmail, string newEmail) => "INFO0.0||Original email '" + originalEmail + "' for this trial was different from entered email '" + newEmail + "'. If this was false, please contact support" +
                                                                                              Environment.NewLine + Environment.NewLine + "To register a new email please go to the login page then verify the email before logging in.";

        /// <summary>
        /// The two-day figure exists only in this text; no duration is checked here.
        /// </summary>
        public static string DisconnectedLicenseServerTooLong => "INFO0.0||More than 2 days since last successfull online license check.||Please open the login and connect to the license server to solve this. (Online run will be lost)";

        /// <summary>
        /// Starts with a WARNING code followed by a WarningMsg segment instead of an INFO or ERR
        /// code, giving two leading segments before the body.
        /// </summary>
        public static string DisconnectedLicenseServer => "WARNING||WarningMsg||We were not able to contact the license server. This can have two reasons. Either the server is down or you are not connected to the internet." +
                                                          Environment.NewLine +
                                                          "If you are using an Offline computer, please open the login and connect to the license server to solve this problem.";

        public static string CouldNotGetCurrentVersion => "INFO0.0||Could not get current version||";

        public static string CouldNotGetLatestVersion => "INFO0.0||Could not get latest version||";
        public static string UpdaterCrashed => "INFO0.0||Updater seems to have crashed. Please try again or contact support.||";

        public static string UpdateFailed => "INFO0.0||UpdateFailed||";

        public static string UpdateFailedNoInstaller => "INFO0.0||UpdateFailed, We couldn't download the installation package, please contact your admin||";

        public static string UpdateNoInternet => "INFO0.0||No internet connection.||Make sure you are connected to the internet, then try again.";

        public static string UpdateException(int statuscode) => $"INFO0.0||Exception occured. || {Activator.InterpretStatus(statuscode)}";

        public static string VersionAlreadyUpToDate => "INFO0.0||This version is up to date. You can only get an earlier version, if you have not logged in since, and no new versions were released (don't worry about this if you don't know what is going on) ||";

        public static string ProductVersionNotLinked => "INFO0.0||No product version linked to this exe||";

        #endregion
        #region ClearanceVisualization

        /// <summary>
        /// Messages in the ClearanceVisualization region use ERR1.0, as does
        /// MaxInterRowDistanceRowPitchLowerThanMin after the region.
        /// </summary>
        public static string ClearanceWithNoTerrain =>
            "ERR1.0||Cannot calculate clearance. Terrain has not been created||";

        public static string PVSystExportTrackerWithOmitted =>
                    "ERR1.0||An omitted rack cannot be the first rack of a module. Please select the next rack to export the layout||";

        public static string NoRacksGroundClearanceVisualization =>
            "ERR1.0||There are no racks in the layout available for clearance calculation||";

        #endregion

        /// <summary>
        /// Two segments follow ERR1.0: the problem statement first, then the corrective steps after
        /// the second '||'.
        /// </summary>
        public static string MaxInterRowDistanceRowPitchLowerThanMin =>
            "ERR1.0||Max Inter Row Distance is Row Pitch value is smaller than the MinInterRowDistance of the given timber.||Please change the Max Single Rack Length or Min Single Rack Length in Project Parameters > Inverted Triangle or Add a new timber length in Settings > Inverted Triangle Settings and set it for shorter or equal to calculated RowPitch.";

    }
}
