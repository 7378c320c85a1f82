/*
 * Left or Right side; Left is zero, so it is the default.
 */
namespace Solar.Core;

public enum AttachmentStringSide
{
    Left,
    Right,
}
