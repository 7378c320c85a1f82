namespace Solar.Core
{
    public static partial class ErrorMessages
    {
        /// <summary>
        /// Joins a message to the detail that follows it.
        /// </summary>
        public static string WarningPostFix => " - ";

        public static string WrongPolylineType => "INFO0.0||Wrong polyline type||";
    }
}
