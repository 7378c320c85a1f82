/*
 * Holds the Swiss environmental inputs, a flag for a high neighbouring building and a terrain
 * category, as properties that the control's XAML binds to. The constructor makes the control its
 * own DataContext, and each setter raises PropertyChanged so bound views refresh.
 */
using Solar.Core;

using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SolarRooftop.Windows.Talnotia
{
    /// <summary>
    /// ControlTalnotiaEnvironmentalCharacteristicsSwitzerland.xaml 的交互逻辑
    /// </summary>
    public partial class ControlTalnotiaEnvironmentalCharacteristicsSwitzerland : UserControl, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Called by both setters below; the CallerMemberName default lets a caller omit the name,
        /// though the setters here pass it explicitly with nameof.
        /// </summary>
        protected void RaisePropertyChanged([CallerMemberName] string propertyname = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyname));
        }
        bool _HasHighNeighborBuilding;
        public bool HasHighNeighborBuilding
        {
            get => _HasHighNeighborBuilding;
            // Notification is raised on every assignment, including one that stores the same value
            // again.
            set
            {
                _HasHighNeighborBuilding = value;
                this.RaisePropertyChanged(nameof(this.HasHighNeighborBuilding));
            }
        }
        TerrainCategory _TerrainCategorySwitzerlandIdx;
        public TerrainCategory TerrainCategorySwitzerlandIdx
        {
            get => _TerrainCategorySwitzerlandIdx;
            set
            {
                _TerrainCategorySwitzerlandIdx = value;
                this.RaisePropertyChanged(nameof(this.TerrainCategorySwitzerlandIdx));
            }
        }
        public ControlTalnotiaEnvironmentalCharacteristicsSwitzerland()
        {
            InitializeComponent();
            // Set after InitializeComponent so the bindings declared in the XAML resolve against
            // this control's own properties.
            this.DataContext = this;
        }
    }
}
