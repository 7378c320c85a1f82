/*
 * Kinds of bill-of-materials item; members take consecutive values from zero in declaration order.
 */
namespace Solar.Standalone.Classes
{
    public enum BOMItemType
    {
        Basic,
        Module,
        Inverter,
        CabTrayType,
        Civil,
        DCCable,
        ACCable,
        TrayPathOrTrench,
        Rack,
        YConnector,
        StringCombinerBox,
        LVCabinet,
        Transformer,
        MountingSystem,

        /// <summary>
        /// Gets 14, after MountingSystem; inserting a member earlier would renumber it.
        /// </summary>
        DCCableTray
    }
}
