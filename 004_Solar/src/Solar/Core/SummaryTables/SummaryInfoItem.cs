namespace Solar.Core.SummaryTables
{
    /// <summary>
    /// What a PV array's summary is gathered from: its modules, or its devices.
    /// </summary>
    public abstract class SummaryInfoItem
    {
    }

    /// <summary>
    /// So many modules of a kind.
    /// </summary>
    public class SummaryModuleDesc
    {
        public Module Module { get; set; }

        public int Count { get; set; }
    }
}
