namespace Solar.Core.SummaryTables
{
    /// <summary>
    /// An MPP tracker of an inverter with the strings of a PV array wired to it: the inverter's
    /// number and name, its transformer, the AC power of the inverter in kW and the DC power of
    /// the strings in kWp.
    /// </summary>
    public class SummaryACInfoItem : SummaryInfoItem
    {
        public string PVArrayName { get; set; }

        public int InverterNumber { get; set; }

        public string Inverter { get; set; }

        public Transformer Transformer { get; set; }

        public int MPPT { get; set; }

        public int StringAmount { get; set; }

        public int ModulesPerString { get; set; }

        public string MPPTOrientation { get; set; }

        public double AC { get; set; }

        public double DC { get; set; }
    }
}
