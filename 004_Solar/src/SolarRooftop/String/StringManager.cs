namespace SolarRooftop.String
{
    /// <summary>
    /// Hands out the strings the build hides from a reader by their numbers. No decoder for them
    /// is part of this source, so each string stands here as its own number.
    /// </summary>
    internal static class StringManager
    {
        public static string bro(int id)
        {
            return "#" + id;
        }
    }
}
