namespace Solar.Core
{
    /// <summary>
    /// A low-voltage cabinet.
    /// </summary>
    public class LVCabinet : Device
    {
    }
}
