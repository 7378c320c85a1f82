/*
 * Block definition names, grouped by purpose: ballast, civil site items, compass variants, GPS,
 * polarity, PV slab markers, clearance indicators, plan-view electrical devices and SLD symbols.
 * Prefixes differ between Syrarel, Prirador, Compass and SLD, and some names contain spaces, so
 * each string must be used exactly as written.
 */
namespace Solar.Core.Constants
{
    public static class BlockNames
    {
        public const string Ballast = "Syrarel_Ballast";

        /// <summary>
        /// These members share names with the civil commands in CommandNames, but the values are
        /// block names, not command strings; CivilUtilityPoles, for one, holds "Syrarel Civil
        /// Poles".
        /// </summary>
        public const string CivilBollards = "Syrarel Civil Bollards";
        public const string CivilGateMan = "Syrarel Civil Gate Man";
        public const string CivilGateVehicle = "Syrarel Civil Gate Vehicle";
        public const string CivilUtilityPoles = "Syrarel Civil Poles";

        public const string CompassClockwise = "Compass_Clockwise";
        public const string CompassNonClockwise1 = "Compass_Non-Clockwise1";
        public const string CompassNonClockwise2 = "Compass_Non-Clockwise2";

        public const string GPSBlockName = "Syrarel_GPS";

        /// <summary>
        /// Referencing either constant raises a compiler warning that names the replacement blocks,
        /// but the value itself can still be read.
        /// </summary>
        [System.Obsolete("Use PolarityPositive or PolarityNegative blocks")]
        public const string PolarityNorth = "Syrarel Polarity North";
        [System.Obsolete("Use PolarityPositive or PolarityNegative blocks")]
        public const string PolaritySouth = "Syrarel Polarity South"; 

        /// <summary>
        /// Replacements for the obsolete north and south blocks, using the Prirador prefix.
        /// </summary>
        public const string PolarityPositive = "Prirador_Polarity_Positive";
        public const string PolarityNegative = "Prirador_Polarity_Negative";

        /// <summary>
        /// PV Array slab ground clearance height
        /// </summary>
        public const string SetHeight = "Syrarel_SetHeight";
        /// <summary>
        /// PV Array slab rotation angle
        /// </summary>
        public const string Slope = "Syrarel_Slope";

        public const string ClearanceIndicator = "Prirador_Clearance_Indicator";
        public const string ClearanceErrorIndicator = "Prirador_Clearance_Error_Indicator";

        /// <summary>
        /// The electrical devices of the system configuration, in plan.
        /// </summary>
        public const string Transformer = "Syrarel_Transformer";
        public const string LVCabinet = "Syrarel_LV_Cabinet";
        public const string Inverter = "Syrarel_Inverter";
        public const string StringCombinerBox = "Syrarel_String_Combiner_Box";
        public const string YConnector = "Syrarel_Y_Connector";

        /// <summary>
        /// The SLD_ symbols form a set apart from the plan-view devices above. Most plan devices
        /// have a counterpart here, but the LV cabinet has none, and the breaker, isolator, panel
        /// and cable annotation have no plan-view block.
        /// </summary>
        public const string SLDTransformer = "SLD_transformer";
        public const string SLDCircuitBreaker = "SLD_circuit_breaker";
        public const string SLDIsolator = "SLD_isolator";
        public const string SLDInverter = "SLD_inverter";
        public const string SLDCombinerBox = "SLD_combiner_box";
        public const string SLDConnector = "SLD_connector";
        public const string SLDPanel = "SLD_panel";
        public const string SLDCableAnnotation = "SLD_cable";
    }
}
