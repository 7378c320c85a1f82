/*
 * Names each kind of plug-in entity by a fixed object whose name is the string stored on entities.
 * Kinds are compared with stored strings through the mixed ==/!= operators, and with each other
 * through Equals and GetHashCode, which look only at the name.
 */
namespace Solar.Core
{
    /// <summary>
    /// The kinds of entities the plug-in makes. An entity carries its kind as a string under
    /// AttributeNames.SolarEntityType, so a kind compares equal to the string it is stored as.
    /// </summary>
    public sealed class SolarEntityType
    {
        public static readonly SolarEntityType CableRouting = new SolarEntityType(nameof(CableRouting));
        public static readonly SolarEntityType CableTrayPath = new SolarEntityType(nameof(CableTrayPath));
        public static readonly SolarEntityType Trench = new SolarEntityType(nameof(Trench));
        public static readonly SolarEntityType CableCountLeader = new SolarEntityType(nameof(CableCountLeader));
        public static readonly SolarEntityType MappingString = new SolarEntityType(nameof(MappingString));
        public static readonly SolarEntityType Polarity = new SolarEntityType(nameof(Polarity));
        public static readonly SolarEntityType SolarRack = new SolarEntityType(nameof(SolarRack));
        public static readonly SolarEntityType SolarModule = new SolarEntityType(nameof(SolarModule));
        public static readonly SolarEntityType SolarPile = new SolarEntityType(nameof(SolarPile));
        public static readonly SolarEntityType RackNumber = new SolarEntityType(nameof(RackNumber));
        public static readonly SolarEntityType StringLabel = new SolarEntityType(nameof(StringLabel));
        public static readonly SolarEntityType KeepOutZone = new SolarEntityType(nameof(KeepOutZone));
        public static readonly SolarEntityType ElectricalDevice = new SolarEntityType(nameof(ElectricalDevice));
        public static readonly SolarEntityType LayoutBoundary = new SolarEntityType(nameof(LayoutBoundary));
        public static readonly SolarEntityType RooftopRoofZone = new SolarEntityType(nameof(RooftopRoofZone));
        public static readonly SolarEntityType SunbeamNovaBallast = new SolarEntityType(nameof(SunbeamNovaBallast));
        public static readonly SolarEntityType SunbeamSupraBallast = new SolarEntityType(nameof(SunbeamSupraBallast));

        /// <summary>
        /// The constructor is private, so the static fields are the only kinds; each takes its
        /// field's own name, e.g. Trench has CurrentName "Trench".
        /// </summary>
        private SolarEntityType(string currentName)
        {
            CurrentName = currentName;
        }

        /// <summary>
        /// The name written to new entities of this kind.
        /// </summary>
        public string CurrentName { get; }

        public static bool operator ==(string name, SolarEntityType type)
        {
            // Equal when the kind's name matches the string; a null kind gives null, which equals
            // only a null string. For example, "Trench" == SolarEntityType.Trench is true, and
            // "trench" is not.
            return type?.CurrentName == name;
        }

        public static bool operator !=(string name, SolarEntityType type)
        {
            return !(name == type);
        }

        public static bool operator ==(SolarEntityType type, string name)
        {
            // Forwards to the operator above, so the order of the operands does not matter.
            return name == type;
        }

        public static bool operator !=(SolarEntityType type, string name)
        {
            return !(name == type);
        }

        public override bool Equals(object obj)
        {
            // No == takes two kinds, so kind == kind compares references; because each kind exists
            // only once, this agrees with Equals.
            return obj is SolarEntityType other && other.CurrentName == CurrentName;
        }

        public override int GetHashCode()
        {
            // Hashes the name, so kinds that are equal by Equals share a hash.
            return CurrentName.GetHashCode();
        }

        public override string ToString()
        {
            return CurrentName;
        }
    }
}
