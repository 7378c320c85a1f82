/*
 * Turns a double value into an IndexableColor through one Get method.
 */
using Solar.Standalone.GlobalTypes.Colors;

namespace Solar.Standalone.ColorMapper
{
    public interface IColorMapper
    {
        IndexableColor Get(double value);
    }
}
