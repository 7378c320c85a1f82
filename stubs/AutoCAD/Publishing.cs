// Stand-in for the CAD publishing namespace (Autodesk.AutoCAD.Publishing). The plug-in imports it
// once and uses nothing from it, so it holds no public type.
namespace Autodesk.AutoCAD.Publishing
{
    internal static class Publisher
    {
    }
}
