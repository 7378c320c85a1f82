/*
 * Left, Front and Top views plus View3D; Left is zero, so it is the default.
 */
namespace Solar.Core;

public enum PreviewType
{
    Left,
    Front,
    Top,
    View3D
}
