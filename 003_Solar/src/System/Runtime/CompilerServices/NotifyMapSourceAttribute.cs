namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Marks a static property whose value is filled in at build time.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    internal sealed class NotifyMapSourceAttribute : Attribute
    {
    }
}
