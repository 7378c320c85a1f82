/*
 * Collects the United Kingdom environmental inputs: a high-neighbour flag, a terrain category, and
 * distances to the shore line and to the edge of town. The control is its own DataContext, so its
 * XAML binds directly to these properties. IsInTown is derived from the terrain category and is
 * announced whenever that category's setter runs. The two distances are plain stored values whose
 * setters raise no change notification.
 */
using Autodesk.Windows;
using Solar.Core;

using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Solar.Standalone;

namespace SolarRooftop.Windows.Talnotia
{
    /// <summary>
    /// ControlTalnotiaEnvironmentalCharacteristicsUnitedKingdom.xaml 的交互逻辑
    /// </summary>
    public partial class ControlTalnotiaEnvironmentalCharacteristicsUnitedKingdom : UserControl, INotifyPropertyChanged
    {
        
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged([CallerMemberName] string propertyname = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyname));
        }
        bool  _HasHighNeighborBuilding;
        public bool HasHighNeighborBuilding
        {
            get => _HasHighNeighborBuilding;
            set
            {
                _HasHighNeighborBuilding = value;
                this.RaisePropertyChanged(nameof(this.HasHighNeighborBuilding));
            }
        }
        TerrainCategory _TerrainCategoryUnitedKingdomIdx;
        public TerrainCategory TerrainCategoryUnitedKingdomIdx
        {
            get => _TerrainCategoryUnitedKingdomIdx;
            set
            {
                _TerrainCategoryUnitedKingdomIdx = value;
                this.RaisePropertyChanged(nameof(this.TerrainCategoryUnitedKingdomIdx));
                // IsInTown has no setter of its own, so its change is raised here; for example,
                // setting TerrainCategory2 turns IsInTown true, and a bound view learns of it only
                // through this call.
                this.RaisePropertyChanged(nameof(this.IsInTown));
            }
        }
        /// <summary>
        /// True only for TerrainCategory2; every other category gives false.
        /// </summary>
        public bool IsInTown => _TerrainCategoryUnitedKingdomIdx == TerrainCategory.TerrainCategory2;
       
        private double _DistanceToShoreLine;
        public double DistanceToShoreLine
        {
            get => _DistanceToShoreLine;
            // No PropertyChanged is raised, so a value assigned from code after binding is not
            // pushed to the view.
            set
            {
                _DistanceToShoreLine = value;
            }
        }
        private double _DistanceToEdgeOfTown;
        public double DistanceToEdgeOfTown
        {
            get => _DistanceToEdgeOfTown;
            set
            {
                _DistanceToEdgeOfTown = value;
            }
        }
        public ControlTalnotiaEnvironmentalCharacteristicsUnitedKingdom()
        {
            InitializeComponent();
            // Assigned before DataContext is set, so the first binding pass reads 0.1 rather than
            // 0, while DistanceToEdgeOfTown keeps its default of 0.
            DistanceToShoreLine = 0.1;
            this.DataContext = this;
        }
    }
}
