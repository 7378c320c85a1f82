/*
 * Holds one palette set for the 2D tree preview, created lazily on first access of Instance under
 * a lock, so threads racing on first use still get the same object. The constructor builds the
 * palette set at 300 by 400 pixels and hosts the WPF preview control in it; any failure is logged
 * instead of thrown. Visible passes straight through to the palette set.
 */
using System;
using Autodesk.AutoCAD.Windows;
using Solar.Core;
using SolarRooftop.MVVM.Views.Controls;

namespace SolarRooftop.MVVM.Views.Palettes
{
    /// <summary>
    /// The palette set showing the tree preview; one shared instance, created on first use.
    /// </summary>
    public class TreeConfigurationPalette
    {
        private static TreeConfigurationPalette _instance;
        private static readonly object Locker = new object();
        public static TreeConfigurationPalette Instance
        {
            get
            {
                lock (Locker)
                {
                    if (_instance == null)
                        _instance = new TreeConfigurationPalette();
                    return _instance;
                }
            }
        }

        private readonly PaletteSet _paletteSet;
        private TreeConfigurationPalette()
        {
            try
            {
                // The GUID gives the palette set a fixed identity, which the host uses to store
                // its layout between sessions.
                _paletteSet = new PaletteSet("TreeConfiguration", "Prirador_TreeConfiguration", new Guid("EE112497-3D0D-4164-9554-253BAB02B547"));
                _paletteSet.Size = new System.Drawing.Size(300, 400);
                _paletteSet.AddVisual("TreeConfiguration", new Control2DTreePreview());
            }
            catch (Exception e)
            {
                // The exception is logged rather than rethrown, so Instance still returns an
                // object when construction of the palette fails.
                Logger.Error(e, true);
            }
        }

        public bool Visible
        {
            get => _paletteSet.Visible;
            set => _paletteSet.Visible = value;
        }
    }
}
