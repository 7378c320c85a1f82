using System;

namespace Solar.Standalone.SolarMath
{
    public static class Inverter
    {
        /// <summary>
        /// Calculates a voltage by the operating temperature. 
        /// </summary>
        /// <param name="voltage">A voltage to calculate. At standard operating condition (STC) (25 °C).</param>
        /// <param name="temperature">A temperature at which a voltage should be aligned.</param>
        /// <param name="temperatureCoefficientOfVoltage">The temperature coefficient of Vmpp, in percent per degree Celsius, using STC.</param>
        /// <returns>The voltage value for the given temperature.</returns>
        public static double CalcVoltageByTemperature(double voltage, double temperature, double temperatureCoefficientOfVoltage)
        {
            // The coefficient is always treated as negative, so the sign given does not matter.
            // Voltage rises below 25 °C and falls above it.
            temperatureCoefficientOfVoltage = temperatureCoefficientOfVoltage < 0 ? temperatureCoefficientOfVoltage : -temperatureCoefficientOfVoltage;
            // For example, 40 V with 0.3 %/°C at -10 °C gives 40 × (1 + 0.105) = 44.2 V.
            return voltage * (1 + temperatureCoefficientOfVoltage * (temperature - 25) / 100);
        }

        private static double divideInverterVoltageByPanelVoltage(double inverterVoltage, double panelVoltage)
        {
            // A panel voltage of 0 gives infinity.
            return inverterVoltage / panelVoltage;
        }
        /// <summary>
        /// Calculate the maximum count of modules in a string.
        /// </summary>
        /// <param name="inverterVoltageMax">The maximum inverter voltage during operation.</param>
        /// <param name="moduleVoltageAtOpenCircuitSTC">The voltage at standard operating condition (STC) (25 °C).</param>
        /// <param name="temperatureCoefficientOfVoc">The temperature coefficient of Voc, in percent per degree Celsius, using STC.</param>
        /// <param name="operatingTemperature">The minimal temperature on the panels at the installation environment. In case of rooftop this could be -10 °C.</param> 
        /// <param name="isResultRounded">If true, the result is rounded <see cref="Math.Floor(double)"/>. Alternatively result is just rounded to Double.</param>
        public static double CalculateStringLengthMax(double inverterVoltageMax, double moduleVoltageAtOpenCircuitSTC, double temperatureCoefficientOfVoc,  double operatingTemperature = -10, bool isResultRounded = false)
        {
            // Uses the open-circuit voltage of a cold module, which is the highest it reaches. For
            // example, 1000 V / 44.2 V = 22.6, and Floor gives 22.
            var result = divideInverterVoltageByPanelVoltage(inverterVoltageMax, CalcVoltageByTemperature(moduleVoltageAtOpenCircuitSTC, operatingTemperature, temperatureCoefficientOfVoc));
            if (!isResultRounded) return result;
            
            // Rounds down, so that the string voltage never goes above the inverter maximum.
            return Math.Floor(result);
            
        }
        /// <summary>
        /// Calculate the minimum count of modules in a string.
        /// </summary>
        /// <param name="inverterVoltageMPPT_Min">The minimum MPPT inverter voltage during operation.</param>
        /// <param name="moduleVoltageAtMaxPower">Voltage at MPP in STC.</param>
        /// <param name="temperatureCoefficientOfVmpp">The temperature coefficient of Vmpp, in percent per degree Celsius, using STC.</param>
        /// <param name="operatingTemperature">The maximum temperature of the Solar module. This can be up to 70 °C.</param>
        /// <param name="isResultRounded">If true, the result is rounded <see cref="Math.Ceiling(double)"/>. Alternatively result is just rounded to Double.</param>
        public static double CalculateStringLengthMin(double inverterVoltageMPPT_Min, double moduleVoltageAtMaxPower, double temperatureCoefficientOfVmpp, double operatingTemperature = 70, bool isResultRounded = false)
        {
            // Uses the MPP voltage of a hot module, which is the lowest it reaches. For example,
            // 33 V with 0.4 %/°C at 70 °C gives 27.06 V.
            var result = divideInverterVoltageByPanelVoltage(inverterVoltageMPPT_Min, CalcVoltageByTemperature(moduleVoltageAtMaxPower, operatingTemperature, temperatureCoefficientOfVmpp));
            if (!isResultRounded) return result;

            // Rounds up, so that the string voltage stays at or above the MPPT minimum.
            return Math.Ceiling(result);
        }
        /// <summary>
        /// Calculate the minimum count of modules in a string to start.
        /// </summary>
        /// <param name="inverterStartVoltage">The minimum inverter voltage to start.</param>
        /// <param name="moduleVoltageAtOpenCircuitSTC">The voltage at standard operating condition (STC) (25 °C).</param>
        /// <param name="isResultRounded">If true, the result is rounded <see cref="Math.Ceiling(double)"/>. Alternatively result is just rounded to Double.</param>
        public static double CalculateStringLengthMinToStart(double inverterStartVoltage, double moduleVoltageAtOpenCircuitSTC, bool isResultRounded = false)
        {
            // There is no temperature correction here; the open-circuit voltage at STC is used as
            // is.
            var result = divideInverterVoltageByPanelVoltage(inverterStartVoltage, moduleVoltageAtOpenCircuitSTC);
            if (!isResultRounded) return result;

            return Math.Ceiling(result);
        }
        /// <summary>
        /// Calculate the optimal count of modules in a string.
        /// </summary>
        /// <param name="inverterNominalVoltage">The nominal inverter voltage during operation.</param>
        /// <param name="moduleVoltageAtMaxPower">Voltage at MPP in STC.</param>
        /// <param name="isResultRounded">If true, the result is rounded <see cref="Math.Round(double)"/>. Alternatively result is just rounded to Double.</param>
        public static double CalculateStringLengthOptimal(double inverterNominalVoltage, double moduleVoltageAtMaxPower, bool isResultRounded = false)
        {
            var result = divideInverterVoltageByPanelVoltage(inverterNominalVoltage, moduleVoltageAtMaxPower);
            if (!isResultRounded) return result;

            // Math.Round rounds halves to the nearest even number, so 12.5 gives 12.
            return Math.Round(result);
        }
        /// <summary>
        /// Calculates the maximum count of module strings, parallel executed into one MPP-tracker.
        /// </summary>
        /// <param name="inverterMaxCurrent">The maximum inverter current during operation.</param>
        /// <param name="moduleCurrentMaxPower">The current at MPP in standard operating condition (STC) (25 °C).</param>
        /// <param name="isResultRounded">If true, the result is rounded <see cref="Math.Floor(double)"/>. Alternatively result is just rounded to Double.</param>
        public static double CalculateParallelStringMaxQuantity(double inverterMaxCurrent, double moduleCurrentMaxPower, bool isResultRounded)
        {
            // For example, 30 A / 9.5 A = 3.16, and Floor gives 3 strings.
            var result = inverterMaxCurrent / moduleCurrentMaxPower;
            if (!isResultRounded) return result;

            return Math.Floor(result);
        }
    }
}
