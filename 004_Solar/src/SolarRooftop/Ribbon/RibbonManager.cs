/*
 * Builds the ribbon tab and keeps it present: Update runs Init once, then runs it again with force
 * whenever the tab is missing from the current ribbon. Init reloads the ribbon worker, recreates
 * the main tab, sets up its dynamic, summary-table, mapping-string and mounting parts, then shows
 * it.
 */
using Autodesk.Windows;

using Solar.Core;
using Solar.Standalone.Exceptions;

using System;

namespace SolarRooftop.Ribbon
{
    internal class RibbonManager
    {
        public const string PriradorCADTabName = "PRIRADOR.CAD";
        public RibbonManager()
        {

        }

        /// <summary>
        /// Set at the end of Init even when a step threw, so a failed build is retried only when
        /// Update finds the tab missing from the ribbon.
        /// </summary>
        private static bool Loaded;

        internal static void Update()
        {
            if (!Loaded)
            {
                Init();
            }
            if (Loaded && !AcadRibbonWorker.IsInCurrentRibbon(RibbonMain.Tab))
            {
                Init(true);
            }
        }

        internal static void Init(bool force = false)
        {
            if (Loaded && !force) { return; }

            // Returning here leaves Loaded false, so the next Update tries again.
            if (!AcadUtility.Loaded || !AcadRibbonWorker.HasRibbon)
            { return; }

            try
            {
                AcadRibbonWorker.Reload(force);
                RibbonMain.Recreate();
                RibbonTab ribbonTab = RibbonMain.Tab;

                if (ribbonTab == null) { throw new UserException("Ошибка записи панели"); }

                if (!ribbonTab.IsEnabled) { ribbonTab.IsEnabled = true; }

                RibbonDynamicState.Init();
                RibbonDynamicState.Update(AcadUtility.ActiveDocument);

                RibbonSummaryTableState.Init();
                RibbonSummaryTableState.Update();

                RibbonMappingStringTab.Init();
                RibbonMountingTab.Init();

                AcadRibbonWorker.Show(ribbonTab);

            }
            catch (Exception ex)
            {
                Logger.Error(ex, true);
            }
            Loaded = true;
        }
    }
}
