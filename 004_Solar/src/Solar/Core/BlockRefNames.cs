using System.Linq;

namespace Solar.Core
{
    public static class BlockRefNames
    {
        private static readonly char[] InvalidNameCharacters = { '<', '>', '/', '\\', '"', ':', ';', '?', '*', '|', ',', '=', '`' };

        /// <summary>
        /// Replaces each character a block or layer name may not hold with an underscore.
        /// </summary>
        public static string GetValidBlockName(string name)
        {
            return new string(name.Select(c => InvalidNameCharacters.Contains(c) ? '_' : c).ToArray()).Trim();
        }
    }
}
