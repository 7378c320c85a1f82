using System;
using System.Collections.Generic;
using System.Linq;

namespace Prirador.Utilities.Guards
{
    /// <summary>
    /// Compares rank and every dimension length, not only total Length.
    /// </summary>
    public static class ArrayGuard
    {
        /// <summary>
        /// Check if the provided arrays have the same dimensions.
        /// </summary>
        /// <param name="arrays">An array containing the arrays you want to check.</param>
        /// <exception cref="ArgumentNullException">Thrown if one of the arrays is null.</exception>
        /// <exception cref="ArgumentException">Thrown if the arrays don't have the same length.</exception>
        public static void HaveSameLength(params Array[] arrays)
            => HaveSameLength((IEnumerable<Array>)arrays);

        /// <summary>
        /// Check if the provided <see cref="IEnumerable"/> of <see cref="Array"/> have the same dimensions.
        /// </summary>
        /// <param name="arrays">An <see cref="IEnumerable{T}"/> containing the <see cref="Array"/>s you want to check.</param>
        /// <exception cref="ArgumentNullException">Thrown if one of the arrays is null.</exception>
        /// <exception cref="ArgumentException">Thrown if the arrays don't have the same length.</exception>
        public static void HaveSameLength(IEnumerable<Array> arrays)
        {
            if (arrays == null)
            {
                throw new ArgumentNullException(nameof(arrays));
            }

            // An empty sequence, or a single array, has nothing to compare against and passes.
            if (!arrays.Any())
            {
                return;
            }

            var firstArray = arrays.First();
            // The sequence is enumerated again by each Any, First and All, so a lazy source is
            // read several times.
            var otherArrays = arrays.Skip(1);

            if (!otherArrays.Any())
            {
                return;
            }

            // Rank is checked first so that GetLength below never throws for a dimension the other
            // arrays lack.
            if (!otherArrays.All(a => a.Rank == firstArray.Rank))
            {
                throw new ArgumentException("Not all arrays have the same rank!");
            }

            // Example: int[2,3] and int[2,4] pass dimension 0 and fail at dimension 1.
            for (var dimension = 0; dimension < firstArray.Rank; dimension++)
            {
                var requiredLength = firstArray.GetLength(dimension);
                // A null element in the sequence throws NullReferenceException here or at the Rank
                // check, not ArgumentNullException.
                if (!otherArrays.All(a => a.GetLength(dimension) == requiredLength))
                {
                    throw new ArgumentException($"Arrays don't have the same length at dimension {dimension}!");
                }
            }
        }
    }
}
