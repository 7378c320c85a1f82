/*
 * Move choices First, Up, Down and Last, after None at value zero.
 */
namespace Solar.Core;
public enum OrderItems
{
    None,
    First,
    Up,
    Down,
    Last
}
