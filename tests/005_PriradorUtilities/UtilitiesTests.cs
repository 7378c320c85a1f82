/*
 * Checks three helpers: an enum guard that returns defined values and throws for others, an array
 * guard that compares rank and each dimension's length, and an enum description lookup that falls
 * back to the value's name.
 */
using System;
using System.ComponentModel;
using Prirador.Utilities.Extensions;
using Prirador.Utilities.Guards;
using Xunit;

namespace Tests.PriradorUtilities
{
    public class UtilitiesTests
    {
        private enum Mount
        {
            [Description("Ground mount")]
            Ground,
            Roof
        }

        [Fact]
        public void EnumGuardPassesDefinedValuesAndRejectsOthers()
        {
            Assert.Equal(Mount.Roof, EnumGuard.EnumIsDefined(Mount.Roof));
            // 7 is outside the enum's two values; the given parameter name is carried into the
            // message.
            var error = Assert.Throws<InvalidEnumArgumentException>(() => EnumGuard.EnumIsDefined((Mount)7, "mount"));
            Assert.Contains("mount", error.Message);
        }

        [Fact]
        public void ArrayGuardComparesRankAndEveryDimension()
        {
            ArrayGuard.HaveSameLength(new int[2, 3], new double[2, 3]);
            ArrayGuard.HaveSameLength(new int[1]);
            Assert.Throws<ArgumentException>(() => ArrayGuard.HaveSameLength(new int[2, 3], new int[2, 4]));
            // Both arrays hold six elements, but rank 1 against rank 2 still fails.
            Assert.Throws<ArgumentException>(() => ArrayGuard.HaveSameLength(new int[6], new int[2, 3]));
            // A null array of arrays is rejected outright rather than treated as empty.
            Assert.Throws<ArgumentNullException>(() => ArrayGuard.HaveSameLength((Array[])null));
        }

        [Fact]
        public void DescriptionFallsBackToTheName()
        {
            Assert.Equal("Ground mount", Mount.Ground.GetDescription());
            // Roof has no Description attribute, so its name is returned.
            Assert.Equal("Roof", Mount.Roof.GetDescription());
        }
    }
}
