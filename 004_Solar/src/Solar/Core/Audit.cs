using System;
using System.Collections.Generic;

namespace Solar.Core
{
    /// <summary>
    /// Checks of the catalogue's entries before they are kept.
    /// </summary>
    public static class Audit
    {
        /// <summary>
        /// True when no two racks share a name, whatever its case. Otherwise every rack after the
        /// first of a name gets the first number that makes it unique, as "Name (1)", and each
        /// duplicate is reported when showMessage is set.
        /// </summary>
        public static bool CheckAndRenameDuplicates(List<Rack> racks, bool showMessage)
        {
            var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var unique = true;
            foreach (var rack in racks)
            {
                if (names.Add(rack.Name ?? string.Empty))
                {
                    continue;
                }

                unique = false;
                if (showMessage)
                {
                    Logger.Error(ErrorMessages.DupRackName(rack.Name));
                }

                var number = 1;
                while (names.Contains(rack.Name + " (" + number + ")"))
                {
                    number++;
                }

                rack.Name += " (" + number + ")";
                names.Add(rack.Name);
            }

            return unique;
        }
    }
}
