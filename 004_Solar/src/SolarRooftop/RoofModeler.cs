using System.Collections.Generic;
using Solar.Core;

namespace SolarRooftop
{
    public static class RoofModeler
    {
        public const string MsgSelectRoofTrayPath = "\nSelect the roof tray path: ";

        /// <summary>
        /// The layers of the solids that stand on a roof.
        /// </summary>
        public static List<string> GetObstacleLayersNames()
        {
            return new List<string> { LayersInformation.Instance.RoofObstacle.Name };
        }
    }
}
