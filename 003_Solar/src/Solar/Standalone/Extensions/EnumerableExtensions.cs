using System.Collections.Generic;
using System.Linq;

namespace Solar.Standalone.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// The value met most often, compared exactly; on a tie the one met first wins. The
        /// sequence must not be empty.
        /// </summary>
        public static double MostCommon(this IEnumerable<double> values)
        {
            return values.GroupBy(a => a)
                         .OrderByDescending(a => a.Count())
                         .First()
                         .Key;
        }
    }
}
