namespace Solar.Core.LicenseSystem.Cryptlex
{
    public static class Activator
    {
        /// <summary>
        /// The licensing status code as the messages show it.
        /// </summary>
        public static string InterpretStatus(int statuscode)
        {
            return "Status code " + statuscode;
        }
    }
}
