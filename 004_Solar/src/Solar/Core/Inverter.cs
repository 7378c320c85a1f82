namespace Solar.Core
{
    /// <summary>
    /// Powers are in kW, currents in A and voltages in V on their AC or DC side; the weight is in
    /// kilograms.
    /// </summary>
    public class Inverter : Device
    {
        public string Type { get; set; }

        #region AC

        /// <summary>
        /// The nominal AC power.
        /// </summary>
        public double Power { get; set; }

        public double PowerACMax { get; set; }

        public double IMax { get; set; }

        public double INom { get; set; }

        public double OutputVoltage { get; set; }

        public ACType ACType { get; set; }

        /// <summary>
        /// Hertz.
        /// </summary>
        public double Frequency { get; set; }

        #endregion

        #region DC

        public double PowerDC { get; set; }

        public double MinMPPVoltage { get; set; }

        public double MaxMPPVoltage { get; set; }

        public double NomVoltage { get; set; }

        public double MaxVoltage { get; set; }

        public InputOperationMode InputOperationMode { get; set; }

        public int MPPTrackersCount { get; set; }

        /// <summary>
        /// The string inputs over all its trackers.
        /// </summary>
        public int InputsCount { get; set; }

        #endregion

        public double Weight { get; set; }
    }
}
