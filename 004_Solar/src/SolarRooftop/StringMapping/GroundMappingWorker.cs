using System.Threading.Tasks;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Solar.Core;

namespace SolarRooftop
{
    /// <summary>
    /// Wires strings onto the module places of ground racks.
    /// </summary>
    public static class GroundMappingWorker
    {
        public static Task ExecuteManual()
        {
            return StringMapping.StringWiring.ExecuteManual(true);
        }

        public static Task ExecuteSemiAuto()
        {
            return StringMapping.StringWiring.ExecuteSemiAuto(true);
        }

        public static Task ExecuteAuto()
        {
            return StringMapping.StringWiring.ExecuteAuto(true);
        }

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
