using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Solar.Standalone.Comparers
{
    /// <summary>
    /// Tells which of the listed properties two objects hold different values in. Values are
    /// compared with object.Equals, so a null property equals only another null one.
    /// </summary>
    public class PropertyDiffBuilder<T>
    {
        private readonly List<PropertyInfo> _properties;

        public PropertyDiffBuilder(params Expression<Func<T, object>>[] properties)
        {
            _properties = properties.Select(GetProperty).ToList();
        }

        /// <summary>
        /// Every listed property differs from a missing object; two missing objects differ in
        /// none.
        /// </summary>
        public IEnumerable<PropertyInfo> GetDifferingProperties(T first, T second)
        {
            if (first == null && second == null)
            {
                return Enumerable.Empty<PropertyInfo>();
            }

            if (first == null || second == null)
            {
                return _properties.ToList();
            }

            return _properties.Where(p => !Equals(p.GetValue(first), p.GetValue(second))).ToList();
        }

        /// <summary>
        /// The hash of the listed values, so that objects without differing properties share it.
        /// </summary>
        public int GetHashCode(T obj)
        {
            var hash = new HashCode();
            foreach (var property in _properties)
            {
                hash.Add(property.GetValue(obj));
            }

            return hash.ToHashCode();
        }

        /// <summary>
        /// A value-type property reaches the expression boxed, inside a conversion to object.
        /// </summary>
        private static PropertyInfo GetProperty(Expression<Func<T, object>> expression)
        {
            var body = expression.Body is UnaryExpression { NodeType: ExpressionType.Convert } convert ? convert.Operand : expression.Body;
            if (body is MemberExpression { Member: PropertyInfo property })
            {
                return property;
            }

            throw new ArgumentException("Not a property: " + expression, nameof(expression));
        }
    }
}
