/*
 * Unit tests for the standalone helpers that need no drawing: wire-gauge conversion and ordering,
 * string sizing against inverter limits, and the indexed colour palette with its HSV blending,
 * equality and hashing. Further facts cover fire-and-forget error routing and small enumerable,
 * list-length and GUID utilities. Each fact calls only static members or fresh instances, so the
 * tests share no state and can run in any order.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using AsyncBridge;
using Solar.Standalone;
using Solar.Standalone.GlobalTypes.Colors;
using Solar.Standalone.SolarMath;
using Solar.Standalone.Utilities;
using Xunit;

namespace Tests.Solar
{
    public class StandaloneTests
    {
        [Fact]
        public void AwgLabelsConvertAndSort()
        {
            // The third argument is the number of decimal places xUnit rounds both values to
            // before comparing, so 5.26 is checked only to two places.
            Assert.Equal(5.26, AWGConverter.ConvertAwgToMM("10"), 2);
            Assert.Equal(126.7, AWGConverter.ConvertAwgToMM("250MCM"), 1);
            // The expected order puts higher gauge numbers first, then 0 and 00, then the 250A
            // label, and the label with an AWG suffix last.
            var labels = new[] { "250A", "00", "10", "0", "12", "10 AWG" }.OrderBy(a => a, AWGComparer.Instance);
            Assert.Equal(new[] { "12", "10", "0", "00", "250A", "10 AWG" }, labels);
        }

        [Fact]
        public void AwgZeroGaugesAndUnknownLabels()
        {
            // 4/0 and 0000 are expected to give the same 107, and 250k is expected to match 250MCM
            // to one place.
            Assert.Equal(107, AWGConverter.ConvertAwgToMM("4/0"));
            Assert.Equal(53.5, AWGConverter.ConvertAwgToMM("0"));
            Assert.Equal(67.4, AWGConverter.ConvertAwgToMM("00"));
            Assert.Equal(107, AWGConverter.ConvertAwgToMM("0000"));
            Assert.Equal(126.7, AWGConverter.ConvertAwgToMM("250k"), 1);
            // xUnit's Assert.Throws matches the exact type, so this expects a plain Exception and
            // would fail on any subclass of it.
            Assert.Throws<Exception>(() => AWGConverter.ConvertAwgToMM("2/0"));
            Assert.Equal(new[] { "12", "10 AWG" }, new[] { "10 AWG", "12" }.OrderBy(a => a, AWGComparer.Instance));
            // A bare unit word with no gauge number is expected to construct without throwing and
            // to report itself as not valid.
            Assert.False(new AWGInfo("AWG").IsValid);
        }

        [Fact]
        public void StringSizingStaysWithinInverterLimits()
        {
            Assert.Equal(22, Inverter.CalculateStringLengthMax(1000, 40, 0.3, -10, true));
            Assert.Equal(8, Inverter.CalculateStringLengthMin(200, 33, -0.4, 70, true));
            // 30 / 9.5 is about 3.16, and the test expects 3, a whole number of strings that does
            // not exceed that ratio.
            Assert.Equal(3, Inverter.CalculateParallelStringMaxQuantity(30, 9.5, true));
        }

        [Fact]
        public void ColoursBlendInHsv()
        {
            // Red sits at hue 0 and blue at hue 240, so halfway in HSV is hue 120, pure green (0,
            // 255, 0), not the purple an RGB average would give.
            var blend = IndexableColor.GetInterpolated(IndexableColor.FromIndex(Aci.Red), IndexableColor.FromIndex(Aci.Blue), 0.5);
            Assert.Equal(Color.FromArgb(0, 255, 0).ToArgb(), blend.AsColor().ToArgb());
            Assert.Equal(120, blend.Hue);
            // A fraction of 1.5 is expected to raise ArgumentException, while 0.5 above was
            // accepted.
            Assert.Throws<ArgumentException>(() => IndexableColor.GetInterpolated(blend, blend, 1.5));
        }

        [Fact]
        public void ColoursAtThePaletteEnds()
        {
            Assert.Equal(0xFF808080u, (uint)Aci.Gray.AsColor().ToArgb());
            Assert.Equal(0xFFFF7F00u, (uint)IndexableColor.FromIndex(Aci.Orange).AsColor().ToArgb());
            Assert.Equal(0xFFFFFFFFu, (uint)Aci.White.AsColor().ToArgb());
            // ByBlock is expected to render as white, like index White, while ByLayer and Invalid
            // give Color.Empty.
            Assert.Equal(0xFFFFFFFFu, (uint)Aci.ByBlock.AsColor().ToArgb());
            Assert.True(Aci.ByLayer.AsColor().IsEmpty);
            Assert.True(Aci.Invalid.AsColor().IsEmpty);
            // A cast to an enum does not check that the value is defined, so 257 gets through the
            // cast and the exception is expected from AsColor.
            Assert.Throws<InvalidEnumArgumentException>(() => ((Aci)257).AsColor());
            // Given three colours, ByLayer is expected to resolve to the first of them, black.
            Assert.Equal(Color.Black.ToArgb(), IndexableColor.ByLayer.AsColor(Color.Black, Color.Red, Color.Red).ToArgb());
        }

        [Fact]
        public void ColoursEqualAlikeBothWaysAndHashAlike()
        {
            var white = IndexableColor.FromColor(Color.White);
            // White from RGB and ByBlock render the same white yet must compare unequal, checked
            // both ways so Equals stays symmetric.
            Assert.False(white.Equals(IndexableColor.ByBlock));
            Assert.False(IndexableColor.ByBlock.Equals(white));
            var orange = IndexableColor.FromIndex(Aci.Orange);
            var sameOrange = IndexableColor.FromColor(Color.FromArgb(255, 127, 0));
            Assert.Equal(orange, sameOrange);
            // Equal values must hash alike, or hash sets and dictionaries holding these colours
            // would miss matches.
            Assert.Equal(orange.GetHashCode(), sameOrange.GetHashCode());
        }

        [Fact]
        public async Task FireAndForgetHandsErrorsToTheHandler()
        {
            var handled = new TaskCompletionSource<Exception>();
            AsyncHelper.FireAndForget(async () =>
            {
                // Task.Yield makes the throw happen after FireAndForget has returned, so the
                // handler must receive a fault raised asynchronously, not one thrown during the
                // call.
                await Task.Yield();
                throw new InvalidOperationException();
            }, ex => handled.SetResult(ex));
            // WaitAsync bounds the wait to ten seconds, so a handler that is never called fails
            // the test with a TimeoutException instead of hanging it.
            Assert.IsType<InvalidOperationException>(await handled.Task.WaitAsync(TimeSpan.FromSeconds(10)));
        }

        [Fact]
        public void UtilitiesCountAndCompareLengths()
        {
            // The test expects 2 for {2, 2, 3, 2}, and 0 for an empty input.
            Assert.Equal(2, EnumerableHelpers.SameValueCount(new[] { 2, 2, 3, 2 }));
            Assert.Equal(0, EnumerableHelpers.SameValueCount(new int[0]));
            var comparer = new MultiLevelListLengthComparer();
            // Only lengths are compared, at each level: 1 against 5 and {1, 2} against {3, 4}
            // match, while inner lists of lengths 2 and 1 do not.
            Assert.True(comparer.Equals(new ArrayList { 1, new[] { 1, 2 } }, new ArrayList { 5, new[] { 3, 4 } }));
            Assert.False(comparer.Equals(new ArrayList { 1, new[] { 1, 2 } }, new ArrayList { 5, new[] { 3 } }));
            // 32 uppercase hex digits, with no hyphens or braces.
            Assert.Matches("^[0-9A-F]{32}$", GuidTool.GenGuid());
        }
    }
}
