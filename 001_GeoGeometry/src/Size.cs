namespace Geo.Geometry
{
    /// <summary>
    /// Extent of a box along X (width), Y (height) and Z (depth).
    /// </summary>
    public class Size
    {
        public double Width { get; set; }

        public double Height { get; set; }

        public double Depth { get; set; }

        public Size(double width, double height, double depth)
        {
            Width = width;
            Height = height;
            Depth = depth;
        }
    }
}
