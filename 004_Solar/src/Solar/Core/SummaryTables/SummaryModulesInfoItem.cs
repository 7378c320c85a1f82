using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Colors;

namespace Solar.Core.SummaryTables
{
    /// <summary>
    /// The modules of a rack instance, or of a module on a roof: their module, how many stand and
    /// how many are omitted, and how they are tilted and turned. Nominal values are the ones the
    /// layout asked for, exact ones those built; azimuths are in degrees clockwise from north.
    /// </summary>
    public class SummaryModulesInfoItem : SummaryInfoItem
    {
        public SummaryModulesInfoItem()
        {
        }

        /// <summary>
        /// One item for several of the same rack instance, their counts summed.
        /// </summary>
        public SummaryModulesInfoItem(List<SummaryModulesInfoItem> items)
        {
            var first = items[0];
            Module = first.Module;
            Rack = first.Rack;
            RackInstance = first.RackInstance;
            ModuleColor = first.ModuleColor;
            LayerNameModule = first.LayerNameModule;
            NominalTilt = first.NominalTilt;
            NominalAzimuth = first.NominalAzimuth;
            TiltExact = first.TiltExact;
            AzimuthExact = first.AzimuthExact;
            AzimuthType = first.AzimuthType;
            ModuleCount = items.Sum(i => i.ModuleCount);
            OmittedModulesCount = items.Sum(i => i.OmittedModulesCount);
        }

        public Module Module { get; set; }

        /// <summary>
        /// Null for modules standing on a roof.
        /// </summary>
        public Rack Rack { get; set; }

        public RackInstance RackInstance { get; set; }

        public int ModuleCount { get; set; }

        public int OmittedModulesCount { get; set; }

        public Color ModuleColor { get; set; }

        public string LayerNameModule { get; set; }

        public double NominalTilt { get; set; }

        public double NominalAzimuth { get; set; }

        public double TiltExact { get; set; }

        public double AzimuthExact { get; set; }

        public CompassAzimuthType AzimuthType { get; set; }

        public SummaryModulesInfoItem Clone()
        {
            return (SummaryModulesInfoItem)MemberwiseClone();
        }
    }

    /// <summary>
    /// Items are alike when they have the same module, colour, layer and nominal angles, and
    /// exact angles within the tolerance of each other, in degrees.
    /// </summary>
    public class SummaryModulesInfoItemComparer : IEqualityComparer<SummaryModulesInfoItem>
    {
        private readonly double _tolerance;

        public SummaryModulesInfoItemComparer(double tolerance)
        {
            _tolerance = tolerance;
        }

        public bool Equals(SummaryModulesInfoItem x, SummaryModulesInfoItem y)
        {
            return x.Module.DatabaseId == y.Module.DatabaseId && Equals(x.ModuleColor?.ColorIndex, y.ModuleColor?.ColorIndex)
                && x.LayerNameModule == y.LayerNameModule && x.NominalTilt == y.NominalTilt && x.NominalAzimuth == y.NominalAzimuth
                && Math.Abs(x.TiltExact - y.TiltExact) <= _tolerance && AngleUtilities.GetDifference(x.AzimuthExact, y.AzimuthExact) <= _tolerance;
        }

        public int GetHashCode(SummaryModulesInfoItem obj)
        {
            return HashCode.Combine(obj.Module.DatabaseId, obj.LayerNameModule, obj.NominalTilt, obj.NominalAzimuth);
        }
    }
}
