namespace SolarRooftop
{
    public static class RoofModeler
    {
        public const string ErrPointSelPoint = "\nSelect the roof tray path: ";
    }
}
