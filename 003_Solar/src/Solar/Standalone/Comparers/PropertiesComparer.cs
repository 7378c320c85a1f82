using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Solar.Standalone.Comparers
{
    /// <summary>
    /// Counts two objects equal when they hold the same values in every listed property; other
    /// properties are not looked at.
    /// </summary>
    public class PropertiesComparer<T> : IEqualityComparer<T>
    {
        private readonly PropertyDiffBuilder<T> _diff;

        public PropertiesComparer(params Expression<Func<T, object>>[] properties)
        {
            _diff = new PropertyDiffBuilder<T>(properties);
        }

        public bool Equals(T x, T y)
        {
            return !_diff.GetDifferingProperties(x, y).Any();
        }

        public int GetHashCode(T obj)
        {
            return obj == null ? 0 : _diff.GetHashCode(obj);
        }
    }
}
