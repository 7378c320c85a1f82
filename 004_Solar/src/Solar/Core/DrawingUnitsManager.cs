using System;
using Autodesk.AutoCAD.DatabaseServices;
using Solar.Standalone;
using AcadApplication = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace Solar.Core
{
    /// <summary>
    /// The units of the current drawing, as the plug-in's conversions use them.
    /// </summary>
    public class DrawingUnitsManager : ICurrentUnits
    {
        public static readonly DrawingUnitsManager Instance = new DrawingUnitsManager();

        private DrawingUnitsManager()
        {
            // Another drawing may have other units.
            AcadApplication.DocumentManager.DocumentBecameCurrent += (sender, e) => CurrentUnitsChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler CurrentUnitsChanged;

        public DrawingUnits CurrentUnitsNonStatic => CurrentUnits;

        /// <summary>
        /// A drawing without units, or with units the plug-in has no name for, counts as
        /// millimetres; so does no drawing at all.
        /// </summary>
        public static DrawingUnits CurrentUnits
        {
            get
            {
                switch (AcadUtility.ActiveDocument?.Database.Insunits)
                {
                    case UnitsValue.Inches:
                        return DrawingUnits.Inches;
                    case UnitsValue.Feet:
                        return DrawingUnits.Feet;
                    case UnitsValue.Yards:
                        return DrawingUnits.Yards;
                    case UnitsValue.Meters:
                        return DrawingUnits.Meters;
                    case UnitsValue.Centimeters:
                        return DrawingUnits.Centimeters;
                    default:
                        return DrawingUnits.Millimeters;
                }
            }
        }

        public string GetUnitName(DrawingUnits units)
        {
            switch (units)
            {
                case DrawingUnits.Inches:
                    return "in";
                case DrawingUnits.Feet:
                    return "ft";
                case DrawingUnits.Yards:
                    return "yd";
                case DrawingUnits.Meters:
                    return "m";
                case DrawingUnits.Centimeters:
                    return "cm";
                default:
                    return "mm";
            }
        }
    }

    public static class DrawingUnitsExtensions
    {
        /// <summary>
        /// Site areas are given in square metres for metric drawings and in square feet for
        /// imperial ones.
        /// </summary>
        public static DrawingUnits GetCivilUnit(this DrawingUnits units)
        {
            return units == DrawingUnits.Inches || units == DrawingUnits.Feet || units == DrawingUnits.Yards
                ? DrawingUnits.Feet
                : DrawingUnits.Meters;
        }
    }
}
