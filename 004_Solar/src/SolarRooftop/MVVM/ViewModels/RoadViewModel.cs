/*
 * Holds the road dialog's width, hatch type and keep-out zone as bindable properties. Each setter
 * stores the value and raises PropertyChanged, so a bound view refreshes. Setters accept any
 * value, zero or negative included, and raise the event even when the value is unchanged.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Solar.Core;

namespace SolarRooftop.MVVM.ViewModels
{
    /// <summary>
    /// Values of the road dialog; width and keep-out zone are in drawing units.
    /// </summary>
    public class RoadViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling property's name, so each setter raises the event
        /// for itself.
        /// </summary>
        protected void RaisePropertyChanged([CallerMemberName] string propertyname = null)
        {
            // The null-conditional call skips raising when nothing has subscribed.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyname));
        }

        /// <summary>
        /// The road types offered, each keyed by its hatch type and labelled with its entity name.
        /// </summary>
        public Dictionary<string, string> RoadHatchTypes { get; } = new Dictionary<string, string>
        {
            { AppConstants.RoadGravelType, AppConstants.PnName_CivilRoadGravel },
            { AppConstants.RoadAsphaltType, AppConstants.PnName_CivilRoadAsphalt },
            { AppConstants.RoadConcreteType, AppConstants.PnName_CivilRoadConcrete }
        };

        double _roadWidth;
        public double RoadWidth
        {
            get => _roadWidth;
            set
            {
                _roadWidth = value;
                this.RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Null until set; the setter does not check the value against the keys of RoadHatchTypes.
        /// </summary>
        string _roadHatchType;
        public string RoadHatchType
        {
            get => _roadHatchType;
            set
            {
                _roadHatchType = value;
                this.RaisePropertyChanged();
            }
        }

        double _keepoutZone;
        public double KeepoutZone
        {
            get => _keepoutZone;
            set
            {
                _keepoutZone = value;
                this.RaisePropertyChanged();
            }
        }
    }
}
