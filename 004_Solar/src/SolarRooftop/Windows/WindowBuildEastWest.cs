namespace SolarRooftop.Windows
{
    /// <summary>
    /// The south build window, filling the boundaries with east-west pairs.
    /// </summary>
    public class WindowBuildEastWest : WindowBuildSouth
    {
        public WindowBuildEastWest(bool rebuild)
            : base(rebuild, true)
        {
            Title = "Build East-West";
        }
    }
}
