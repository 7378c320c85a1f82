/*
 * Classifies a gauge label into exactly one of three forms: a count of zeros when every character
 * is '0', an integer when every character is a digit, or the number before an 'A' (any case) found
 * anywhere in the text. The constructor stops at the first form that matches, so at most one value
 * is set.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Solar.Standalone
{
    public class AWGInfo
    {
        private static readonly Regex AmpacityRegex = new Regex("([0-9]+)A", RegexOptions.IgnoreCase);
        private readonly string inputString;
        private readonly int? numberOfZeroes;
        private readonly int? numberValue;
        private readonly int? amperage;

        public AWGInfo(string input)
        {
            numberOfZeroes = GetNumberOfZeroes(input);
            if (numberOfZeroes.HasValue) return;

            numberValue = GetNumberValue(input);
            if (numberValue.HasValue) return;

            amperage = GetAmperage(input);
            // The raw text is kept only when neither zero form nor number form matched, which is
            // the only case where AWGComparer falls back to text order.
            inputString = input;
        }

        public string InputString => inputString;
        public int? NumberOfZeroes => numberOfZeroes;
        public int? NumberValue => numberValue;
        public int? MCMValue => amperage;
        /// <summary>
        /// Because at most one value is ever set, this is true whenever any form matched.
        /// </summary>
        public bool IsValid => new List<int?>() { NumberOfZeroes, NumberValue, MCMValue }
            .Where(x => x.HasValue)
            .ToList()
            .Count == 1;

        /// <summary>
        /// An empty string passes All, so "" is read as zero zeros rather than as invalid.
        /// </summary>
        private int? GetNumberOfZeroes(string value) => value.All(c => c == '0') ? value.Length : default(int?);
        private int? GetNumberValue(string value) => value.All(char.IsDigit) ? int.Parse(value) : default(int?);
        private int? GetAmperage(string input)
        {
            var match = AmpacityRegex.Match(input);
            return match.Success ? int.Parse(match.Groups[1].Value) : default(int?);
        }
    }
}
