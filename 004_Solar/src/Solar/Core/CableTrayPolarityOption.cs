/*
 * None is zero; Combined and Seperated follow as one and two.
 */
namespace Solar.Core;

public enum CableTrayPolarityOption
{
    None,
    Combined,
    Seperated,
}
