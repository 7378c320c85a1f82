namespace Solar.Core.Changes
{
    /// <summary>
    /// What the keep-out zones window edits: the drawing's keep-out settings, in millimetres, and
    /// whether the user confirmed.
    /// </summary>
    public class KeepOutZonesViewModel
    {
        public KeepOutSettings Settings { get; } = DrawingSettingsManager.CurrentDrawingSettings.KeepOutSettings;

        public bool ShouldRun { get; set; }
    }
}
