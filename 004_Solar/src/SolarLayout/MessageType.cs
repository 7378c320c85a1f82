/*
 * Message severity levels: Error is 0, Warning 1 and Info 2.
 */
namespace SolarLayout
{
    public enum MessageType
    {
        Error,
        Warning,
        Info
    }
}
