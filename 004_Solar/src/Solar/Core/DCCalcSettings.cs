/*
 * Holds the DC cable calculation settings that are saved to XML: design temperatures, voltage-drop
 * limits per stage, the cable list, manual tray allocations and the tray detection mode. Presence
 * flags and unit settings are left out of XML, the overall voltage drop is derived from the three
 * stage limits, and the tray distance is kept in millimetres and converted through the unit
 * settings on each read and write.
 */
using System;
using Solar.Standalone.Classes;
using System.Collections.Generic;
using System.Xml.Serialization;
using Solar.Core.Settings;

namespace Solar.Core
{
    [Serializable]
    public class DCCalcSettings : IUnitsSupport
    {
        /// <summary>
        /// Lists start empty so callers can add to them without null checks; the 6000 default goes
        /// straight into the millimetre field with no unit conversion.
        /// </summary>
        public DCCalcSettings()
        {
            this.CableTemperature = 20;
            this.VocTemperature = -10;
            this.MaxVoltageDropStringCombinerBox = 0;
            this.MaxVoltageDropStringCombinerBox = 0;
            this.MaxVoltageDropInverter = 0;
            this.Cables = new List<Cable>();
            this.IsAutomaticTrayDetection = true;
            this.ManualAllocations = new List<DCManualTrayAllocation>();
            this._maxDistanceToTray = 6000;
        }

        [XmlIgnore]
        public UnitsSettings UnitsSettings { get; } = new UnitsSettings();

        [XmlIgnore]
        public bool IsYConnectorPresent { get; set; }

        [XmlIgnore]
        public bool IsStringCombinerPresent { get; set; }

        [XmlIgnore]
        public bool IsInverterPresent { get; set; }

        public double CableTemperature { get; set; }

        public double VocTemperature { get; set; }

        /// <summary>
        /// Stored under a different XML element name, so changing this string stops older saved
        /// files from loading this value.
        /// </summary>
        [XmlElement("MaxVoltageDropCombiner")]
        public double MaxVoltageDropYConnector { get; set; }

        [XmlElement("MaxVoltageDropCabinet")]
        public double MaxVoltageDropStringCombinerBox { get; set; }

        /// <summary>
        /// Максимальные потери напряжения, %
        /// </summary>
        public double MaxVoltageDropInverter { get; set; }

        /// <summary>
        /// Compounds the remaining voltage fractions rather than adding percentages, e.g. 1%, 2%,
        /// 3% gives (1 − 0.99·0.98·0.97)·100 ≈ 5.89%.
        /// </summary>
        [XmlIgnore]
        public double MaxVoltageDrop =>
            (1 - (1 - MaxVoltageDropYConnector / 100) * (1 - MaxVoltageDropStringCombinerBox / 100) *
             (1 - MaxVoltageDropInverter / 100)) * 100;

        //Использовать ли английские единицы измерения
        public bool UseImperial { get; set; }

        //Кабели
        public List<Cable> Cables { get; set; }

        /// <summary>
        /// Ручные привязки
        /// </summary>
        public List<DCManualTrayAllocation> ManualAllocations { get; set; }

        /// <summary>
        /// Максимальное допустимое расстояние до лотка трекера при расчете длин кабелей ПС - панели
        /// </summary>
        private double _maxDistanceToTray;
        
        public double MaxDistanceToTray
        {
            // Converted from millimetres on every read, so the returned number follows the current
            // unit settings.
            get => this.UnitsSettings.ConvertMMRounded(_maxDistanceToTray);
            // Incoming values are taken to be in the current units and stored back in rounded
            // millimetres.
            set => _maxDistanceToTray = this.UnitsSettings.ConvertToMMRounded(value);
        }

        public bool IsAutomaticTrayDetection { get; set; }
    }
}
