/*
 * CC1 to CC3 map to the values zero to two, not one to three.
 */
namespace Solar.Core;

public enum ConsequenceClass
{
    CC1,
    CC2,
    CC3,
}
