/*
 * Lists each layout boundary of the active drawing with counts of its module and rack instances.
 * GatherBoundaries reads the drawing and Refresh binds the result to the grid, so Refresh shows
 * only what the last gather found. Without an active document the list is emptied.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Solar.Core;

namespace SolarRooftop.Palettes
{
    /// <summary>
    /// The layout boundaries of the current drawing, each with the modules and racks it holds.
    /// </summary>
    public partial class PanelClawSummaryPalette : UserControl
    {
        /// <summary>
        /// Replaced wholesale on each gather, so the grid never mixes two reads.
        /// </summary>
        private List<(string Boundary, int Modules, int Racks)> _boundaries = new List<(string, int, int)>();

        public PanelClawSummaryPalette()
        {
            InitializeComponent();
        }

        public void GatherBoundaries()
        {
            var doc = AcadUtility.ActiveDocument;
            if (doc == null)
            {
                _boundaries.Clear();
                return;
            }

            using (var tr = doc.TransactionManager.StartTransaction())
            {
                _boundaries = LayoutBoundary.GetBoundaries(doc.Database, tr).Select(b => (b.Id, b.ModuleInstanceIds.Count, b.RackInstanceIds.Count)).ToList();
            }
        }

        public void Refresh()
        {
            // Projected to anonymous objects because WPF binds to properties, and tuple elements
            // are fields, which the grid's columns would not show.
            dataGrid.ItemsSource = _boundaries.Select(b => new { b.Boundary, b.Modules, b.Racks }).ToList();
        }
    }
}
