using System.Runtime.CompilerServices;
using Autodesk.AutoCAD.DatabaseServices;
using StringMappingMode = SolarRooftop.Modes.StringsMapping.StringMappingMode;

namespace Solar.Core
{
    /// <summary>
    /// Settings that belong to one drawing; each open drawing has its own for as long as it is
    /// open.
    /// </summary>
    public static class DrawingSettingsManager
    {
        private static readonly ConditionalWeakTable<Database, DrawingSettings> _settings = new ConditionalWeakTable<Database, DrawingSettings>();

        /// <summary>
        /// Null when no drawing is open.
        /// </summary>
        public static DrawingSettings CurrentDrawingSettings => AcadUtility.ActiveDocument == null
            ? null
            : _settings.GetValue(AcadUtility.ActiveDocument.Database, _ => new DrawingSettings());
    }

    public class DrawingSettings
    {
        public KeepOutSettings KeepOutSettings { get; set; } = new KeepOutSettings();

        public StringMappingSettings StringMappingSettings { get; set; } = new StringMappingSettings();
    }

    public class KeepOutSettings : IUnitsSupport
    {
        public UnitsSettings UnitsSettings { get; private set; } = new UnitsSettings();

        /// <summary>
        /// The copy has units settings of its own, so changing them leaves these alone.
        /// </summary>
        public KeepOutSettings Clone()
        {
            var clone = (KeepOutSettings)MemberwiseClone();
            clone.UnitsSettings = new UnitsSettings { UseMM = UnitsSettings.UseMM };
            return clone;
        }
    }

    public class StringMappingSettings
    {
        public StringMappingMode MappingMode { get; set; } = StringMappingMode.Standard;
    }
}
