using Solar.Standalone.Utilities;

namespace Solar.Standalone.Classes
{
    /// <summary>
    /// A cable of the catalogue. CrossSection is in mm² and Resistance in ohm·mm²/m at 20 °C;
    /// TempCoefficient is the change of the resistance per °C.
    /// </summary>
    public class Cable : IPriradorDataBaseEntry
    {
        public string DatabaseId { get; set; } = GuidTool.GenGuid();

        public bool IsUserCreated { get; set; }

        public string Brand { get; set; }

        public CableMaterial Material { get; set; }

        public double TempCoefficient { get; set; }

        public double CrossSection { get; set; }

        public double Resistance { get; set; }

        /// <summary>
        /// The cable is sold by its AWG size.
        /// </summary>
        public bool IsImperial { get; set; }
    }
}
