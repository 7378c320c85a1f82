/*
 * Rack placement priority options with explicit values 0 to 2, so a zero value means
 * SupplementAtRowEnding.
 */
namespace Solar.Core.Settings
{
    public enum RackPlacementPriority
    {
        SupplementAtRowEnding = 0,
        SupplementAtRowBeginning = 1,
        Alternately = 2,
    }
}
