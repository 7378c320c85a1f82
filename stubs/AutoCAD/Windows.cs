// Stand-in for the CAD palette sets (Autodesk.AutoCAD.Windows) and ribbon (Autodesk.Windows).
// Nothing is shown here; a palette set keeps its state and tells when it is shown or hidden, and
// the ribbon keeps its tabs and which of them is active.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;

namespace Autodesk.AutoCAD.Windows
{
    public enum StateEventIndex
    {
        Show,
        Hide,
    }

    public class PaletteSetStateEventArgs : EventArgs
    {
        internal PaletteSetStateEventArgs(StateEventIndex newState)
        {
            NewState = newState;
        }

        public StateEventIndex NewState { get; }
    }

    public delegate void PaletteSetStateEventHandler(object sender, PaletteSetStateEventArgs e);

    public class PaletteSet
    {
        /// <summary>
        /// Kept as objects, so that a palette set can be made where the window libraries cannot
        /// load; only adding a visual needs them.
        /// </summary>
        private readonly List<(string Name, object Control)> palettes = new List<(string, object)>();
        private bool visible;

        public PaletteSet(string name, string cmd, Guid toolID)
        {
            Name = name;
        }

        public event PaletteSetStateEventHandler StateChanged;

        public string Name { get; set; }
        public System.Drawing.Size Size { get; set; }

        public bool Visible
        {
            get => visible;
            set
            {
                if (visible == value)
                {
                    return;
                }

                visible = value;
                StateChanged?.Invoke(this, new PaletteSetStateEventArgs(value ? StateEventIndex.Show : StateEventIndex.Hide));
            }
        }

        public void AddVisual(string name, Visual control, bool resizeVisual = true)
        {
            palettes.Add((name, control));
        }
    }
}

namespace Autodesk.Windows
{
    public static class ComponentManager
    {
        public static RibbonControl Ribbon { get; } = new RibbonControl();
    }

    public class RibbonControl
    {
        public Collection<RibbonTab> Tabs { get; } = new Collection<RibbonTab>();

        public RibbonTab ActiveTab { get; set; }

        public RibbonTab FindTab(string id)
        {
            return Tabs.FirstOrDefault(t => t.Id == id);
        }
    }

    public class RibbonTab
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public bool IsEnabled { get; set; } = true;
        public Collection<RibbonPanel> Panels { get; } = new Collection<RibbonPanel>();
    }

    public class RibbonPanel
    {
        public RibbonPanelSource Source { get; set; }
    }

    public class RibbonPanelSource
    {
        public string Title { get; set; }
        public Collection<RibbonItem> Items { get; } = new Collection<RibbonItem>();
    }

    public class RibbonItem
    {
        public string Id { get; set; }
        public string Text { get; set; }
        public bool IsEnabled { get; set; } = true;
    }

    /// <summary>
    /// A button runs the command its parameter names; nobody clicks here.
    /// </summary>
    public class RibbonButton : RibbonItem
    {
        public object CommandParameter { get; set; }
    }

    /// <summary>
    /// A button that stays pressed or not.
    /// </summary>
    public class RibbonToggleButton : RibbonButton
    {
        public bool IsChecked { get; set; }
    }

    /// <summary>
    /// A list of items of which one is current.
    /// </summary>
    public class RibbonCombo : RibbonItem
    {
        public Collection<object> Items { get; } = new Collection<object>();
        public object Current { get; set; }
    }
}
