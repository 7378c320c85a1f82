/*
 * Pairs a DrawingSettings value with a caller-supplied flag marking it as modified.
 */
namespace Solar.Core
{
    internal class SettingStatus
    {
        public DrawingSettings  Settings;
        public bool Modified;
        public SettingStatus(DrawingSettings settings, bool modified)
        {
            Settings = settings;
            Modified = modified;
        }
    }
}
