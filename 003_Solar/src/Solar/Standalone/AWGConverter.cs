/*
 * Converts a wire-size label to a cross-section in mm². There are three paths: a kcmil formula for
 * labels ending in MCM or K, a fixed table for several zero-style labels, and an exponential
 * formula for other integer gauges. Labels that parse on no path throw a plain Exception naming
 * the label.
 */
using System;

namespace Solar.Standalone
{
    public class AWGConverter
    {
        // Converts an AWG or MCM label to its cross-section in mm²
        public static double ConvertAwgToMM(string awgLabel)
        {
            if (string.IsNullOrEmpty(awgLabel))
                return 0;

            // MCM to mm²
            if (awgLabel.ToUpperInvariant().EndsWith("MCM") || awgLabel.ToUpperInvariant().EndsWith("K"))
            {
                if (int.TryParse(
                    awgLabel
                    .ToUpperInvariant()
                    .Replace("MCM", string.Empty)
                    .Replace("K", string.Empty)
                    .Trim(), 
                    System.Globalization.NumberStyles.Number, 
                    System.Globalization.CultureInfo.InvariantCulture, 
                    out var mcmValue))
                {
                    // The value times 1000 is treated as circular mils, and its square root as a
                    // diameter in mils. Multiplying by 0.0254 converts that diameter to mm, and
                    // the constant is π/4. For example, "250MCM" gives d = 500, then 12.7 mm, then
                    // about 126.7 mm².
                    double d = Math.Sqrt(mcmValue * 1000);
                    return (0.78539816339744828d) * (Math.Pow(d * 0.0254, 2d));
                }
                else
                {
                    throw new Exception("Error while parsing AWG: " + awgLabel + " , invalid value");
                }
            }

            // Matching is exact and case-sensitive. These labels return fixed table values rather
            // than values from the formula below.
            switch (awgLabel)
            {
                case "400":
                case "0400":
                case "4/0":
                case "0000":
                    return 107;
                case "350":
                case "0350":
                case "000":
                    return 85;
                case "266":
                case "0266":
                case "00":
                    return 67.4;
                case "0":
                    return 53.5;
            }

            if (int.TryParse(awgLabel, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out var awgNumber))
            {
                // The exponent is divided by a double, so fractional powers are kept. For example,
                // gauge 10 gives 92^(26/19.5) ≈ 415.4, and 0.012668 × 415.4 ≈ 5.26 mm².
                return (0.012668) * Math.Pow(92, (36 - awgNumber) / 19.5);
            }
            else
            {
                throw new Exception("Error while parsing AWG: " + awgLabel + " , invalid value");
            }
        }
    }
}
