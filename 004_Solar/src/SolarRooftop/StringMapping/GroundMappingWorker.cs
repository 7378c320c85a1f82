using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Solar.Core;

namespace SolarRooftop
{
    public static class GroundMappingWorker
    {
        /// <summary>
        /// A drawing whose layout holds racks is a ground-mount system; one without is a rooftop
        /// system.
        /// </summary>
        public static bool IsGroundMountSystem(Document doc)
        {
            return GetSolarSystemType(doc) == SolarSystemType.GroundMount;
        }

        private static SolarSystemType GetSolarSystemType(Document doc)
        {
            using (var tr = doc.TransactionManager.StartTransaction())
            {
                return EntitySelector.GetSolarEntitiesByType<Entity>(SolarEntityType.SolarRack, doc.Database, tr).Count > 0
                    ? SolarSystemType.GroundMount
                    : SolarSystemType.Rooftop;
            }
        }
    }
}
