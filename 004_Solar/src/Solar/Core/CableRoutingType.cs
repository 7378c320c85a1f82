namespace Solar.Core;

/// <summary>
/// Determines the amount of the component existing in a step of a wizard in AddCableRouting
/// </summary>
public enum CableRoutingType
{
    /// <summary>
    /// None is 0, so a default value names no component.
    /// </summary>
    None,
    StringCombinerBox,
    YConnector,
    String,
    Inverter,
    LVCabinet,
    Transformer,
    Interconnection
}
