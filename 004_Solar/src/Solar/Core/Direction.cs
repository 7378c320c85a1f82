/*
 * Six directions plus None, which is zero and so the default.
 */
namespace Solar.Core;
public enum Direction
{
    None,
    Forward,
    Backward,
    Left,
    Right,
    Up,
    Down
}
