/*
 * Orders gauge labels by the forms AWGInfo recognises. Plain numbers come first in descending
 * order, then all-zero labels by zero count, then labels with a digits-plus-A value in ascending
 * order, and unrecognised labels last. Unrecognised labels sort among themselves with
 * String.Compare on the input text.
 */
using System;
using System.Collections.Generic;

namespace Solar.Standalone
{
    public class AWGComparer : IComparer<string>
    {
        public static readonly AWGComparer Instance = new AWGComparer();

        public int Compare(string x, string y)
        {
            var xInfo = new AWGInfo(x);
            var yInfo = new AWGInfo(y);
            if (!xInfo.IsValid && !yInfo.IsValid)
                return String.Compare(xInfo.InputString, yInfo.InputString);
            // A valid label always sorts before an invalid one.
            if (!yInfo.IsValid)
                return -1;
            if (!xInfo.IsValid)
                return 1;

            if (xInfo.MCMValue.HasValue)
            {
                if (!yInfo.MCMValue.HasValue)
                    return 1;
                return xInfo.MCMValue.Value.CompareTo(yInfo.MCMValue.Value);
            }
            if (xInfo.NumberOfZeroes.HasValue)
            {
                if (yInfo.MCMValue.HasValue)
                    return -1;
                if (!yInfo.NumberOfZeroes.HasValue)
                    return 1;
                return xInfo.NumberOfZeroes.Value.CompareTo(yInfo.NumberOfZeroes.Value);
            }
            if (!yInfo.MCMValue.HasValue && !yInfo.NumberOfZeroes.HasValue)
                return yInfo.NumberValue.Value.CompareTo(xInfo.NumberValue.Value);
            // At this point x is a plain number and y has a zero count or an A value, so x comes
            // first.
            return -1;
        }
    }
}
