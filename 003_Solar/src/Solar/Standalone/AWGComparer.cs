using System;
using System.Collections.Generic;

namespace Solar.Standalone
{
    /// <summary>
    /// Orders plain gauge numbers first, with the largest number first. Then come all-zero labels
    /// by count of zeroes, then MCMValue ascending, then unrecognised labels by string comparison.
    /// Example: "12", "10", "0", "00", "000", "250A".
    /// </summary>
    public class AWGComparer : IComparer<string>
    {
        public static readonly AWGComparer Instance = new AWGComparer();

        public int Compare(string x, string y)
        {
            var x2 = new AWGInfo(x);
            var y2 = new AWGInfo(y);
            if (!x2.IsValid && !y2.IsValid)
                return String.Compare(x2.InputString, y2.InputString);
            if (!y2.IsValid)
                return -1;
            if (!x2.IsValid)
                return 1;

            if (x2.MCMValue.HasValue)
            {
                if (!y2.MCMValue.HasValue)
                    return 1;
                return x2.MCMValue.Value.CompareTo(y2.MCMValue.Value);
            }
            if (x2.NumberOfZeroes.HasValue)
            {
                if (y2.MCMValue.HasValue)
                    return -1;
                if (!y2.NumberOfZeroes.HasValue)
                    return 1;
                return x2.NumberOfZeroes.Value.CompareTo(y2.NumberOfZeroes.Value);
            }
            if (!y2.MCMValue.HasValue && !y2.NumberOfZeroes.HasValue)
                return y2.NumberValue.Value.CompareTo(x2.NumberValue.Value);
            return -1;
        }
    }
}
