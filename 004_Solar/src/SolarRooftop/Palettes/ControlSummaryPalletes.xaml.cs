/*
 * Fills the summary palette's three tabs from the current drawing's PV arrays. Only the selected
 * tab is built on each Refresh. A tab is marked loaded once built, and a later non-forced refresh
 * of it does nothing until ResetLoadedTabs or a forced refresh. Switching tabs after the control
 * has loaded triggers a non-forced refresh, so each tab is read from the drawing only when first
 * shown after a reset.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Controls;
using Solar.Core;
using Solar.Core.SummaryTables;

namespace SolarRooftop.Palettes
{
    /// <summary>
    /// The summary palette's tabs of modules, racks and AC, each listing the rows of the current
    /// drawing's PV arrays, with totals. A tab is filled when it is shown, and again only after
    /// the drawing changed.
    /// </summary>
    public partial class ControlSummaryPalletes : UserControl
    {
        /// <summary>
        /// Tolerance passed to the module rows builder when it groups modules by angle.
        /// </summary>
        private const double AngleTolerance = 1;
        /// <summary>
        /// Tabs built since the last reset; a forced Refresh rebuilds and re-adds the tab.
        /// </summary>
        private readonly HashSet<SummaryPaletteTab> _loadedTabs = new HashSet<SummaryPaletteTab>();
        private readonly PalleteColumnsSettings _columns = new PalleteColumnsSettings();
        internal readonly ControlSummaryTable _moduleControl;
        internal readonly ControlSummaryTable _racksControl;
        internal readonly ControlSummaryTable _acControl;

        public ControlSummaryPalletes(SummaryPaletteTab tab)
        {
            InitializeComponent();
            _moduleControl = modules;
            _racksControl = racks;
            _acControl = ac;
            SetTab(tab);
        }

        /// <summary>
        /// Tab index 0 is Modules, so the enum value is the index plus one, for example index 2
        /// gives AC (3).
        /// </summary>
        public SummaryPaletteTab SelectedTab => (SummaryPaletteTab)(tabControl.SelectedIndex + 1);

        public void SetTab(SummaryPaletteTab tab)
        {
            // None has no tab of its own and opens the Modules tab; otherwise index is value minus
            // one, Racks (2) becomes 1.
            tabControl.SelectedIndex = tab == SummaryPaletteTab.None ? 0 : (int)tab - 1;
        }

        public void ResetLoadedTabs()
        {
            _loadedTabs.Clear();
        }

        /// <summary>
        /// Works synchronously and returns a completed task; with no active document nothing is
        /// built or marked loaded.
        /// </summary>
        public Task Refresh(bool force)
        {
            var tab = SelectedTab;
            var doc = AcadUtility.ActiveDocument;
            if (doc == null || (!force && _loadedTabs.Contains(tab)))
            {
                return Task.CompletedTask;
            }

            using (var tr = doc.TransactionManager.StartTransaction())
            {
                var arrays = SummaryPVArray.GetFromDrawing(doc.Database, tr);
                switch (tab)
                {
                    case SummaryPaletteTab.Racks:
                        _racksControl.Rows = SummaryRowsBuilder.GetUniqueRowsRacks(SummaryRowsBuilder.BuildRacksRows(arrays, true, _racksControl.Colorize, doc.Database, tr), _columns);
                        break;
                    case SummaryPaletteTab.AC:
                        _acControl.Rows = SummaryRowsBuilder.GetUniqueRowsAC(SummaryRowsBuilder.BuildACData(arrays, null, 25), _columns, true);
                        break;
                    // Covers Modules and also None, so any unmatched tab shows module rows.
                    default:
                        _moduleControl.Rows = SummaryRowsBuilder.GetUniqueRowsModule(SummaryRowsBuilder.BuildModuleRows(arrays, true, _moduleControl.Colorize, AngleTolerance), _columns);
                        break;
                }
            }

            _loadedTabs.Add(tab);
            return Task.CompletedTask;
        }

        /// <summary>
        /// The IsLoaded check skips selection changes raised while the control is still being set
        /// up, such as the one from SetTab in the constructor.
        /// </summary>
        private async void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsLoaded)
            {
                await Refresh(false);
            }
        }
    }
}
