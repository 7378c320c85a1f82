/*
 * Contract for entries carrying a read-only DatabaseId and a settable IsUserCreated flag.
 */
namespace Solar.Standalone.Classes
{
    public interface IPriradorDataBaseEntry
    {
        string DatabaseId { get; }

        bool IsUserCreated { get; set; }
    }
}
