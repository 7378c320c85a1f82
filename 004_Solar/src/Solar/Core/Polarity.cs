namespace Solar.Core
{
    public static class Polarity
    {
        /// <summary>
        /// The pole a cable runs from.
        /// </summary>
        public enum PolarityType
        {
            Plus,
            Minus,
        }
    }
}
