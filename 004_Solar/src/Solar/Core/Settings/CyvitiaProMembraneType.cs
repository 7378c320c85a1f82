using System.ComponentModel;

namespace Solar.Core.Settings
{
    /// <summary>
    /// Roof membrane (cladding) types.
    /// Supported membranes: Bitumen, EPDM, PVC, TPO/FPO, Concrete, Glass Fibre
    /// </summary>
    public enum CyvitiaProMembraneType
    {
        /// <summary>
        /// Invalid is zero and shows the prompt text; Description holds the displayed membrane
        /// name.
        /// </summary>
        [Description("Select membrane")]
        Invalid = 0,

        [Description("Bitumen")]
        Bituminous,

        EPDM,

        PVC,

        [Description("TPO/FPO")]
        TPO,

        Concrete,

        [Description("Glass Fibre")]
        GlassFibre
    }
}
