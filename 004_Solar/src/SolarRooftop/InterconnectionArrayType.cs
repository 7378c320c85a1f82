/*
 * Two interconnection positions; Bottom is the zero default.
 */
namespace SolarRooftop
{
    public enum InterconnectionArrayType
    {
        Bottom,
        Top
    }
}
