namespace Solar.Core
{
    /// <summary>
    /// The keywords a cable tray type is picked with; each is one word, as keywords must be.
    /// </summary>
    public static class CableTypesKeyword
    {
        public const string PromptMessage = "\nSelect the cable type";
        public const string TrayLVIDC = "LVIDC";
        public const string TrayLVODC = "LVODC";
        public const string TrayLVAC = "LVAC";
        public const string TrayHVAC = "HVAC";
        public const string TrayCCTV = "CCTV";
        public const string TrayLVCOMM = "LVCOMM";
    }
}
