/*
 * Makes a new random GUID as 32 upper-case hex digits with no hyphens.
 */
using System;

namespace Solar.Standalone.Utilities
{
    public class GuidTool
    {
        public GuidTool()
        {
        }

        public static string GenGuid()
        {
            return Guid.NewGuid().ToString("N").ToUpper();
        }
    }
}
