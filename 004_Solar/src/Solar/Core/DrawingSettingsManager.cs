using System.Runtime.CompilerServices;
using Autodesk.AutoCAD.DatabaseServices;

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

        public DCCalcSettings DCCalcSettings { get; set; } = new DCCalcSettings();
    }

    /// <summary>
    /// How far keep-out zones reach, kept in millimetres and read in the units of UnitsSettings:
    /// beyond the obstacles on a roof, and in from the roof's edges. A distance of 0 makes no zone.
    /// </summary>
    public class KeepOutSettings : IUnitsSupport
    {
        private double _obstacleDistance = 500;
        private double _roofEdgeDistance = 1000;

        public UnitsSettings UnitsSettings { get; private set; } = new UnitsSettings();

        public double ObstacleDistance
        {
            get => UnitsSettings.ConvertMMUnrounded(_obstacleDistance);
            set => _obstacleDistance = UnitsSettings.ConvertToMMUnrounded(value);
        }

        public double RoofEdgeDistance
        {
            get => UnitsSettings.ConvertMMUnrounded(_roofEdgeDistance);
            set => _roofEdgeDistance = UnitsSettings.ConvertToMMUnrounded(value);
        }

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

    /// <summary>
    /// How strings are wired onto the modules: in rows (Horizontal) or columns, from the top
    /// (Down) or the bottom, and with Snake each row or column back the other way. The line width
    /// is what mapping strings are drawn with while highlighted, in drawing units.
    /// </summary>
    public class StringMappingSettings
    {
        public SolarRooftop.Modes.StringsMapping.StringMappingMode MappingMode { get; set; } = SolarRooftop.Modes.StringsMapping.StringMappingMode.Standard;

        public StringMappingMode WiringType { get; set; } = StringMappingMode.Standard;

        public StringMappingConnection Connection { get; set; }

        public DirectionStringMapping Direction { get; set; }

        public double HighlightWidth { get; set; } = 50;
    }
}
