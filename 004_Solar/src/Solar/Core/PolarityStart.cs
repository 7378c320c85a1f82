/*
 * Plus or Minus starting polarity; Plus is zero, so it is the default.
 */
namespace Solar.Core;

public enum PolarityStart
{
    Plus,
    Minus,
}
