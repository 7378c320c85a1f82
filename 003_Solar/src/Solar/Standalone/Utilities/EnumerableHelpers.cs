/*
 * Counts how many leading elements equal the first, stopping at the first one that differs. An
 * empty sequence gives 0, and a null comparer means default equality, so 5, 5, 7, 5 gives 2.
 */
using System.Collections.Generic;

namespace Solar.Standalone.Utilities
{
    public static class EnumerableHelpers
    {
        public static int SameValueCount<T>(IEnumerable<T> enumerable, IEqualityComparer<T>? comparer = null)
        {
            using var enumerator = enumerable.GetEnumerator();

            if (!enumerator.MoveNext()) { return 0; }

            comparer ??= EqualityComparer<T>.Default;

            var firstElement = enumerator.Current;
            int count = 1;

            while (enumerator.MoveNext())
            {
                if (!comparer.Equals(firstElement, enumerator.Current))
                {
                    break;
                }

                count++;
            }

            return count;
        }
    }
}
