/*
 * Registers the AutoCAD commands that manage system configuration and equipment devices. There are
 * four groups: opening the configuration ribbon tab, a modeless configuration window kept as a
 * single shared instance, modal editors for each equipment database, and commands that place those
 * devices into the active drawing. The placement commands come in two kinds. Manual ones hand a
 * locked document to DevicePlacer, and automatic ones run DevicePlacerAuto inside one transaction.
 * Every command first reports its use to FeatureUsage and then routes any exception to
 * Logger.Error instead of letting it reach AutoCAD.
 */
using System;

using Autodesk.AutoCAD.Runtime;

using Microsoft.Win32;

using Solar.Core;
using SolarRooftop.Ribbon;
using SolarRooftop.Windows;
using SolarRooftop.Windows.SystemConfguration;

using Exception = System.Exception;

namespace SolarRooftop.Commands
{
    internal static class CommandSystemConfig
    {
        /// <summary>
        /// The one configuration window this class opens, shared by all documents because it is
        /// static. It stays set while the window is open and is cleared by
        /// SystemConfigWindow_Closed, so NewSystemConfig can reuse the window instead of opening a
        /// second one.
        /// </summary>
        static WindowSystemConfigurations _systemConfigWindow;

        [CommandMethod("Prirador_SystemConfigTab")]
        public static void SystemConfigTab()
        {
            try
            {
                FeatureUsage.OnFeatureUsed();
                if (AcadUtility.ActiveDocument == null) { return; }

                // The tab is rebuilt only when the current ribbon no longer holds it, so repeated
                // calls reuse the existing tab.
                if (!AcadRibbonWorker.IsInCurrentRibbon(RibbonSystemConfig.Tab))
                {
                    RibbonSystemConfig.Recreate();
                }

                // Update runs only after Show reports success, so a tab that could not be shown is
                // never refreshed.
                if (!AcadRibbonWorker.Show(RibbonSystemConfig.Tab)) { return; }

                RibbonSystemConfig.Update();
            }
            catch (Exception e)
            {
                Logger.Error(e, true);
            }
        }

        static void SystemConfigWindow_Closed(object sender, EventArgs e)
        {
            // Only configuration windows are handled; any other sender is ignored.
            if (!(sender is WindowSystemConfigurations window)) { return; }

            // Detaching the handler keeps the closed window from staying referenced through the
            // event subscription.
            window.Closed -= SystemConfigWindow_Closed;

            // The field is cleared only when it still points at this window, so the late close of
            // an older window cannot forget a newer one that has since replaced it.
            if (_systemConfigWindow == window)
            {
                _systemConfigWindow = null;
            }
        }

        [CommandMethod("Prirador_NewSystemConfig")]
        public static void NewSystemConfig()
        {
            try
            {
                FeatureUsage.OnFeatureUsed();
                // An open window is restored from a minimized state and focused rather than
                // duplicated.
                if (_systemConfigWindow != null && !_systemConfigWindow.IsClosed)
                {
                    _systemConfigWindow.WindowState = System.Windows.WindowState.Normal;
                    _systemConfigWindow.Focus();
                }
                else
                {
                    // The field may still hold a window whose IsClosed is true; it is closed again
                    // before the reference is replaced.
                    _systemConfigWindow?.Close();
                    _systemConfigWindow = new WindowSystemConfigurations();
                    _systemConfigWindow.Closed += SystemConfigWindow_Closed;
                    // Show is modeless, so the command returns at once while the window stays
                    // open; Activate brings it to the front.
                    _systemConfigWindow.Show();
                    _systemConfigWindow.Activate();
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, true);
            }
        }

        [CommandMethod("Prirador_Transformers")]
        public static void Transformers()
        {
            try
            {
                FeatureUsage.OnFeatureUsed();
                // Each call loads the stored data again and passes it to a new editor; ShowDialog
                // blocks until the user closes it.
                var window = new WindowTransformersDatabase(StorageContainer.Load());
                window.ShowDialog();
            }
            catch (Exception e)
            {
                Logger.Error(e, true);
            }
        }

        [CommandMethod("Prirador_LVCabinets")]
        public static void LVCabinets()
        {
            try
            {
                FeatureUsage.OnFeatureUsed();
                var window = new WindowLVCabinetsDatabase(StorageContainer.Load());
                window.ShowDialog();
            }
            catch (Exception e)
            {
                Logger.Error(e, true);
            }
        }

        [CommandMethod("Prirador_Inverters")]
        public static void Inverters()
        {
            try
            {
                FeatureUsage.OnFeatureUsed();
                // Same as the other database editors, but shown through UIUtility.ShowModalWindow
                // instead of calling ShowDialog directly.
                UIUtility.ShowModalWindow(new WindowInvertersDatabase(StorageContainer.Load()));
            }
            catch (Exception e)
            {
                Logger.Error(e, true);
            }
        }

        [CommandMethod("Prirador_StringCombinerBoxes")]
        public static void StringCombinerBoxes()
        {
            try
            {
                FeatureUsage.OnFeatureUsed();
                var window = new WindowStringCombinerBoxesDatabase(StorageContainer.Load());
                window.ShowDialog();
            }
            catch (Exception e)
            {
                Logger.Error(e, true);
            }
        }

        [CommandMethod("Prirador_YConnectors")]
        public static void YConnectors()
        {
            try
            {
                FeatureUsage.OnFeatureUsed();
                var window = new WindowYConnectorsDatabase(StorageContainer.Load());
                window.ShowDialog();
            }
            catch (Exception e)
            {
                Logger.Error(e, true);
            }
        }

        [CommandMethod("Prirador_InsertTransformers")]
        public static void InsertTransformers()
        {
            try
            {
                FeatureUsage.OnFeatureUsed("InsertTransformers", "InsertTransformers");
                var document = AcadUtility.ActiveDocument;
                // With no active document the command returns quietly.
                if (document == null) { return; }

                // The lock is held only while the placement runs and is released on dispose, even
                // when placement throws.
                using (document.LockDocument())
                {
                    DevicePlacer.PlaceTransformers(document);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, true);
            }
        }

        [CommandMethod("Prirador_InsertLVCabinets")]
        public static void InsertLVCabinets()
        {
            try
            {
                FeatureUsage.OnFeatureUsed("InsertLVCabinets", "InsertLVCabinets");
                var document = AcadUtility.ActiveDocument;
                if (document == null) { return; }

                using (document.LockDocument())
                {
                    DevicePlacer.PlaceLVCabinets(document);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, true);
            }
        }

        [CommandMethod("Prirador_InsertInverters")]
        public static void InsertInverters()
        {
            try
            {
                FeatureUsage.OnFeatureUsed("InsertInverters", "InsertInverters");
                var document = AcadUtility.ActiveDocument;
                if (document == null) { return; }

                using (document.LockDocument())
                {
                    DevicePlacer.PlaceInverters(document);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, true);
            }
        }

        [CommandMethod("Prirador_InsertInvertersAuto")]
        public static void InsertInvertersAuto()
        {
            try
            {
                FeatureUsage.OnFeatureUsed("Insert Inverters Auto", "Insert Inverters Auto");
                var document = AcadUtility.ActiveDocument;
                if (document == null) { return; }

                // The transaction is started inside the document lock and committed only after
                // PlaceAll returns. If PlaceAll throws, the transaction is disposed without a
                // commit, so AutoCAD discards every change it made, and the catch below logs the
                // error.
                using (document.LockDocument())
                using (var transaction = document.TransactionManager.StartTransaction())
                {
                    var placer = new DevicePlacerAuto(document, transaction);
                    placer.PlaceAll(DevicePlacerAuto.DeviceType.Inverter);
                    transaction.Commit();
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, true);
            }
        }

        [CommandMethod("Prirador_InsertStringCombinerBoxes")]
        public static void InsertStringCombinerBoxes()
        {
            try
            {
                FeatureUsage.OnFeatureUsed("InsertStringCombinerBoxes", "InsertStringCombinerBoxes");
                var document = AcadUtility.ActiveDocument;
                if (document == null) { return; }

                using (document.LockDocument())
                {
                    // Manual placement, locked the same way as the transformer command.
                    DevicePlacer.PlaceStringCombinerBoxes(document);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, true);
            }
        }

        [CommandMethod("Prirador_InsertStringCombinerBoxesAuto")]
        public static void InsertStringCombinerBoxesAuto()
        {
            try
            {
                FeatureUsage.OnFeatureUsed("Insert String Combiner Boxes Auto", "Insert String Combiner Boxes Auto");
                var document = AcadUtility.ActiveDocument;
                if (document == null) { return; }

                using (document.LockDocument())
                using (var transaction = document.TransactionManager.StartTransaction())
                {
                    var placer = new DevicePlacerAuto(document, transaction);
                    placer.PlaceAll(DevicePlacerAuto.DeviceType.StringCombinerBox);
                    // Nothing placed by PlaceAll is kept unless this commit is reached.
                    transaction.Commit();
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, true);
            }
        }

        [CommandMethod("Prirador_InsertYConnectors")]
        public static void InsertYConnectors()
        {
            try
            {
                FeatureUsage.OnFeatureUsed("InsertYConnectors", "InsertYConnectors");
                var document = AcadUtility.ActiveDocument;
                if (document == null) { return; }

                using (document.LockDocument())
                {
                    DevicePlacer.PlaceYConnectors(document);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, true);
            }
        }

        [CommandMethod("Prirador_InsertYConnectorsAutomatic")]
        public static void InsertYConnectorsAuto()
        {
            try
            {
                FeatureUsage.OnFeatureUsed("InsertYConnectorsAuto", "InsertYConnectorsAuto");
                var document = AcadUtility.ActiveDocument;
                if (document == null) { return; }

                using (document.LockDocument())
                using (var transaction = document.TransactionManager.StartTransaction())
                {
                    // Same pattern as the automatic inverter command; only the device type given
                    // to PlaceAll differs.
                    var placer = new DevicePlacerAuto(document, transaction);
                    placer.PlaceAll(DevicePlacerAuto.DeviceType.YConnector);
                    transaction.Commit();
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, true);
            }
        }

    }
}
