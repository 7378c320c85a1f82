/*
 * Gutter, Center and Ridge alignment choices; Gutter is zero, so it is the default.
 */
namespace Solar.Core;
public enum BuildAlign
{
    Gutter,
    Center,
    Ridge
}
