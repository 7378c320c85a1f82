/*
 * Classifies drawing entities for the Sunbeam mounting system through one shared instance: ballast
 * results match by layer or entity type, zones match by layer alone, and no entity type counts as
 * a structure.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Solar.Core;

namespace SolarRooftop.MountingSystems.Sunbeam
{
    internal class Predicates : IPredicates
    {
        /// <summary>
        /// Private, so Instance is the only object of this class.
        /// </summary>
        private Predicates()
        {}

        /// <summary>
        /// Singleton instance.
        /// </summary>
        public static readonly Predicates Instance = new Predicates();

        public bool IsBallastResult(Entity entity, string entityType)
        {
            return entity.Layer == LayersInformation.Instance.ESGBallast.Name ||
                   entity.Layer == LayersInformation.Instance.SunbeamBallastTray.Name ||
                   entity.Layer == LayersInformation.Instance.SunbeamBallast.Name ||
                   entityType == SolarEntityType.SunbeamNovaBallast ||
                   entityType == SolarEntityType.SunbeamSupraBallast;
        }

        public bool IsStructure(string entityType)
        {
            // Returns false for every entity type.
            return false;
        }

        public bool IsZone(Entity entity, string entityType)
        {
            // Only the layer is compared; entityType is ignored here.
            return entity.Layer == LayersInformation.Instance.SunbeamKeepOutZone.Name ||
                   entity.Layer == LayersInformation.Instance.SunbeamRoofZone.Name;
        }
    }
}
