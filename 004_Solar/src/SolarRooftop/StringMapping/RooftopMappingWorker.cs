/*
 * Passes each rooftop wiring command to StringWiring with ground false, so manual, semi-automatic
 * and automatic wiring draw on module instances on the roof instead of rack places.
 */
using System.Threading.Tasks;

namespace SolarRooftop.StringMapping
{
    /// <summary>
    /// Wires strings onto the modules of a roof.
    /// </summary>
    public static class RooftopMappingWorker
    {
        public static Task ExecuteManual()
        {
            return StringWiring.ExecuteManual(false);
        }

        public static Task ExecuteSemiAuto()
        {
            return StringWiring.ExecuteSemiAuto(false);
        }

        public static Task ExecuteAuto()
        {
            return StringWiring.ExecuteAuto(false);
        }
    }
}
