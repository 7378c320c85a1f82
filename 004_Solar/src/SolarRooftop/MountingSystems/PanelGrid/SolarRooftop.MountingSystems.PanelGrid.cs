/*
 * Two plain data holders for a panel grid: GridContainerResult bundles nested lists of
 * PanelGridInfo with line counts, a 2D origin and top and bottom gaps, while PanelGridCell pairs
 * two ModuleInstance references with a 3D position and integer grid indices. Neither class
 * computes or validates anything; callers set every value through the properties.
 */
using Autodesk.AutoCAD.Geometry;
using Solar.Core;
using System.Collections.Generic;

namespace SolarRooftop.MountingSystems.PanelGrid
{
    public class GridContainerResult
    {
        /// <summary>
        /// Grid stays null after construction, so it must be assigned before any row is indexed.
        /// </summary>
        public GridContainerResult() { }

        private List<List<PanelGridInfo>> _grid;
        public List<List<PanelGridInfo>> Grid { get { return _grid; } set { _grid = value; } }

        /// <summary>
        /// Nothing here checks these counts against the actual row and column sizes of Grid.
        /// </summary>
        private int _horizontalLinesCount;
        public int HorizontalLinesCount { get { return _horizontalLinesCount; } set { _horizontalLinesCount = value; } }

        private int _verticalLinesCount;
        public int VerticalLinesCount { get { return _verticalLinesCount; } set { _verticalLinesCount = value; } }

        private Point2d _origin;
        public Point2d Origin { get { return _origin; } set { _origin = value; } }

        private double _gapBetweenTop;
        public double GapBetweenTop { get { return _gapBetweenTop; } set { _gapBetweenTop = value; } }

        private double _gapBetweenBottom;
        public double GapBetweenBottom { get { return _gapBetweenBottom; } set { _gapBetweenBottom = value; } }
    }

    public class PanelGridCell
    {
        /// <summary>
        /// A new cell has both modules null, Position at the (0,0,0) default of Point3d and indices
        /// 0,0, so an unplaced cell carries the same indices as cell (0,0).
        /// </summary>
        public PanelGridCell()
        {
            Module = null;
            ModuleSecondary = null;
            Position = new Point3d();
            GridX = 0;
            GridY = 0;
        }

        private ModuleInstance _module;
        public ModuleInstance Module { get { return _module; } set { _module = value; } }

        private ModuleInstance _moduleSecondary;
        public ModuleInstance ModuleSecondary { get { return _moduleSecondary; } set { _moduleSecondary = value; } }

        private Point3d _position;
        public Point3d Position { get { return _position; } set { _position = value; } }

        private int _gridX;
        public int GridX { get { return _gridX; } set { _gridX = value; } }

        private int _gridY;
        public int GridY { get { return _gridY; } set { _gridY = value; } }

    }
}
