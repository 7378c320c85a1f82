namespace SolarRooftop
{
    /// <summary>
    /// Strings the build hides from a reader. No decoder for them is part of this source, so each
    /// stands here as its own name.
    /// </summary>
    internal static class Namespace2
    {
        public static string Strin17 => nameof(Strin17);
        public static string Strin21 => nameof(Strin21);
        public static string Strin55 => nameof(Strin55);
        public static string Strin56 => nameof(Strin56);
        public static string Strin65 => nameof(Strin65);
        public static string Strin66 => nameof(Strin66);
        public static string Strin69 => nameof(Strin69);
        public static string Strin70 => nameof(Strin70);
    }
}
