/*
 * Two constant attribute name strings, Text and Depth, for rack blocks.
 */
namespace Solar.Core;

public struct RackBlockAttributeNames
{
    public const string Text = "Text";
    public const string Depth = "Depth";
}
