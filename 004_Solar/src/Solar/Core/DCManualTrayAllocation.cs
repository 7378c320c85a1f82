namespace Solar.Core
{
    /// <summary>
    /// A string, or a device, whose cables reach the tray network on one tray path: the id of its
    /// configuration item and the handle of the path.
    /// </summary>
    public class DCManualTrayAllocation
    {
        public string ItemId { get; set; }

        public string TrayPathHandle { get; set; }
    }
}
