/*
 * Two lazily created singletons each wrap an AutoCAD palette set: one hosts installed-system
 * summary tables, the other panel-claw data. Each private constructor builds its palette set and
 * subscribes to the document manager's DocumentBecameCurrent event and the set's StateChanged
 * event. When the active drawing changes, the hosted control is refreshed, but only while the
 * palette is visible. The summary palette creates its control on first show or first tab
 * selection, while the panel-claw palette creates its control at construction. Both forward state
 * changes to outside subscribers and log handler exceptions instead of rethrowing them.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Media;
using System.Windows.Threading;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Windows;
using Solar.Core;
using SolarRooftop.Ribbon;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;


namespace SolarRooftop.Palettes
{
    public class PaletteSummary
    {
        private static PaletteSummary _instance;
        public bool HasSummaryBeenAddedToPalette;
        private static readonly object Locker = new object();
        public static PaletteSummary Instance
        {
            get
            {
                // The lock ensures that concurrent first calls create only one instance. If the
                // constructor fails, the error is logged and the instance is still returned.
                lock (Locker)
                {
                    if (_instance == null)
                        _instance = new PaletteSummary();
                    return _instance;
                }
            }
        }

        private PaletteSet _paletteSet;

        private PaletteSummary()
        {
            try
            {
                // The fixed Guid identifies this palette set to AutoCAD, so its docking and size
                // persist between sessions.
                _paletteSet = new PaletteSet("InstalledSystems", "Installed Systems", new Guid("2013b74d-9a34-4262-8f75-f6ef46afbb53"));
                _paletteSet.Size = new System.Drawing.Size(500, 500);
                // The set starts hidden. The Visible setter handles the first show, which is when
                // the hosted control is created.
                _paletteSet.Visible = false;
                Application.DocumentManager.DocumentBecameCurrent += DocumentManagerOnDocumentBecameCurrent;
                _paletteSet.StateChanged += OnStateChanged;
            }
            catch (Exception e)
            {
                Logger.Error(e, true);
            }
        }

        public event PaletteSetStateEventHandler StateChanged;

        public bool Visible
        {
            get => _paletteSet.Visible;
            set
            {
                // Usage is recorded on every assignment of true, even when the palette is already
                // visible.
                if (value)
                {
                    FeatureUsage.OnFeatureUsed("Installed_Systems_Palette");
                }
                // Only a real visibility change adds the control and refreshes. Refresh returns a
                // Task that is not awaited here, and Refresh catches its own errors.
                if (_paletteSet.Visible != value)
                {
                    _paletteSet.Visible = value;
                    if (_paletteSet.Visible) AddSummary(SummaryPaletteTab.Modules);
                    Refresh();
                }
            }
        }

        private ControlSummaryPalletes _palletes;

        /// <summary>
        /// These six properties read from _palletes, which stays null until the palette is first
        /// shown or SetSelectedTab is called. Reading them earlier throws NullReferenceException.
        /// </summary>
        public bool IsVerticalTableRacks => _palletes._racksControl.IsVerticalTableDirection;

        public bool IsVerticalTableModules => _palletes._moduleControl.IsVerticalTableDirection;

        public bool IsVerticalTableAC => _palletes._acControl.IsVerticalTableDirection;

        public bool ColorizeRacks => _palletes._racksControl.Colorize;

        public bool ColorizeModules => _palletes._moduleControl.Colorize;

        public bool ColorizeAC => _palletes._acControl.Colorize;


        /// <summary>
        /// The method is idempotent. The tab passed in applies only on the call that creates the
        /// control, and later calls return immediately.
        /// </summary>
        private void AddSummary(SummaryPaletteTab summaryPaletteTabs)
        {
            if (_palletes != null)
                return;
            _palletes = new ControlSummaryPalletes(summaryPaletteTabs);
            _paletteSet.AddVisual("InstalledSystems", _palletes, true);
            HasSummaryBeenAddedToPalette = true;
        }

        /// <summary>
        /// Returns None while the control has not been created yet.
        /// </summary>
        public SummaryPaletteTab SelectedTabEnum => _palletes?.SelectedTab ?? SummaryPaletteTab.None;

        /// <summary>
        /// The handler is async void because it is an event handler, so the try/catch is what keeps
        /// exceptions from escaping into AutoCAD's event dispatch.
        /// </summary>
        private async void DocumentManagerOnDocumentBecameCurrent(object sender, DocumentCollectionEventArgs e)
        {
            try
            {
                // Loaded-tab state is reset on every document switch, whether or not the palette
                // is shown. The refresh follows only when it is visible.
                _palletes?.ResetLoadedTabs();
                if (_paletteSet != null && _paletteSet.Visible)
                {
                    await Refresh();
                }
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
            }
        }

        private void OnStateChanged(object sender, PaletteSetStateEventArgs e)
        {
            try
            {
                StateChanged?.Invoke(sender, e);
            }
            catch (Exception exception)
            {
                Logger.Error(exception, includeCaller: false);
            }
        }

        /// <summary>
        /// Passing force refreshes even while the palette is hidden. Nothing happens until the
        /// control exists.
        /// </summary>
        public async Task Refresh(bool force = false)
        {
            try
            {
                if (_paletteSet.Visible || force)
                {
                    if (_palletes != null)
                        await _palletes.Refresh(force);
                }
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
            }
        }

        /// <summary>
        /// If the control already exists, the tab is switched. Otherwise the control is created
        /// with this tab as its initial tab, because SetTab is a no-op on null.
        /// </summary>
        public void SetSelectedTab(SummaryPaletteTab summaryPaletteTabs)
        {
            _palletes?.SetTab(summaryPaletteTabs);
            if (_palletes == null)
                AddSummary(summaryPaletteTabs);
        }
    }

    public class PanelClawPalette
    {
        private static PanelClawPalette _instance;
        /// <summary>
        /// This backing delegate sits behind the custom event accessors. OnStateChanged invokes it
        /// only after syncing the ribbon.
        /// </summary>
        private PaletteSetStateEventHandler _stateChanged;
        private static readonly object Locker = new object();
        public static PanelClawPalette Instance
        {
            get
            {
                lock (Locker)
                {
                    if (_instance == null)
                        _instance = new PanelClawPalette();
                    return _instance;
                }
            }
        }

        private readonly PaletteSet _paletteSet;
        private readonly PanelClawSummaryPalette _palettes;
        private PanelClawPalette()
        {
            try
            {
                _paletteSet = new PaletteSet("PanelClaws", "Panel Claws", new Guid("6FF16490-FE3E-4BC3-9D17-F4DAFDFF6A59"));
                _paletteSet.Size = new System.Drawing.Size(500, 500);
                // Unlike the summary palette, the control is created and attached immediately.
                _palettes = new PanelClawSummaryPalette();
                _paletteSet.AddVisual("PanelClaws",
                    _palettes);
                _paletteSet.StateChanged += OnStateChanged;
                Application.DocumentManager.DocumentBecameCurrent += DocumentManagerOnDocumentBecameCurrent;
            }
            catch (Exception e)
            {
                Logger.Error(e, true);
            }
        }

        public event Autodesk.AutoCAD.Windows.PaletteSetStateEventHandler StateChanged
        {
            add { _stateChanged += value; }
            remove { _stateChanged -= value; }
        }
        public bool Visible
        {
            get => _paletteSet.Visible;
            // SetName and Refresh run on every assignment, even when visibility does not change.
            // When the palette is hidden, Refresh does nothing.
            set
            {
                if (_paletteSet.Visible != value)
                {
                    _paletteSet.Visible = value;
                }
                if (value)
                {
                    SetName();
                }
                Refresh();
            }
        }

        public void UpdateData()
        {
            _palettes.GatherBoundaries();
        }
        
        private void DocumentManagerOnDocumentBecameCurrent(object sender, DocumentCollectionEventArgs args)
        {
            try
            {
                // A hidden or failed-to-construct palette set skips the refresh.
                if (_paletteSet == null || !_paletteSet.Visible) return;
                Refresh();
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
            }
        }

        private void OnStateChanged(object sender, PaletteSetStateEventArgs args)
        {
            try
            {
                // The ribbon toggle button is kept in step with the palette's visibility, and
                // boundaries are gathered again on each show. Other states are only forwarded.
                if (args.NewState == StateEventIndex.Hide)
                {
                    RibbonMountingTab.TogglePanelClawButtonChecked = false;
                }
                else if (args.NewState == StateEventIndex.Show)
                {
                    RibbonMountingTab.TogglePanelClawButtonChecked = true;
                    _palettes.GatherBoundaries();
                }
                _stateChanged?.Invoke(sender, args);
            }
            catch (Exception e)
            {
                Logger.Error(e, includeCaller: false);
            }
        }

        /// <summary>
        /// This refresh is synchronous and is skipped while the palette is hidden. Errors are
        /// logged rather than rethrown.
        /// </summary>
        public void Refresh()
        {
            try
            {
                if (_paletteSet.Visible)
                {
                    _palettes.Refresh();
                }
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
            }
        }

        private void SetName()
        {
            // The set's name is reapplied on each show.
            _paletteSet.Name = "PanelClaws";
        }
    }
}
