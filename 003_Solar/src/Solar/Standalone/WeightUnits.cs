/*
 * Weight units; None is zero and so the default value.
 */
namespace Solar.Standalone
{
    public enum WeightUnits
    {
        None,
        Grams,
        Kilograms,
        Pounds
    }
}
