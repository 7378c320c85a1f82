/*
 * Values start at one, so the default zero matches no declared member.
 */
namespace Solar.Core;

public enum OrographyEnvironment
{
    Cliff = 1,
    IsolatedHill = 2,
    HillChain = 3
}
