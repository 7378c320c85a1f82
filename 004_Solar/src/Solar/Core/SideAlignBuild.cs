/*
 * Left, Right or Center; Center is last, so its value is two, not one.
 */
namespace Solar.Core;

public enum SideAlignBuild
{
    Left, //Default
    Right,
    Center
}
