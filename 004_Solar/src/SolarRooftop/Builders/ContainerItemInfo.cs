using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Geo.Geometry;
using Solar.Core;

namespace SolarRooftop.Builders
{
    /// <summary>
    /// A module a rooftop build placed, or would place: its reference (null when only the place
    /// was worked out), where it went, the degrees it is tilted by, the surface's turn under it
    /// and the way it faces.
    /// </summary>
    public class ContainerItemInfo
    {
        public ContainerItemInfo(ObjectId id, Point3d position, double tiltAngleToHorz, Vertex rotation, SolutionType solutionType)
        {
            Id = id;
            Position = position;
            TiltAngleToHorz = tiltAngleToHorz;
            Rotation = rotation;
            SolutionType = solutionType;
        }

        public ObjectId Id { get; }

        public Point3d Position { get; }

        public double TiltAngleToHorz { get; }

        public Vertex Rotation { get; }

        public SolutionType SolutionType { get; }
    }
}
