/*
 * Keys for licence metadata: the user, login limits and counts, last active use, and choices about
 * update prompts. The first constant is a feature name, and the last three values start in lower
 * case.
 */
namespace Solar.Core.Constants
{
    public static class LicenseMetaKeys
    {
        public const string SyrarelAdministrationFeatureName = "VS_Administration";
        public const string UserEmail = "UserEmail";
        public const string MaxLogins = "MaxLogins";
        public const string Logins = "Logins";
        public const string LastActiveUse = "LastActiveUse";
        public const string ManualUpdate = "ManualUpdate";
        public const string DoNotShowUpdate = "doNotShowUpdate";
        public const string DoNotShowUpdateForVersion = "doNotShowUpdateForVersion";
        public const string DoNotUpdateToday = "doNotUpdateToday"; 
    }
}
