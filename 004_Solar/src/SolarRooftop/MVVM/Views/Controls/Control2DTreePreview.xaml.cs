/*
 * WPF user control code-behind; its constructor only loads the markup-defined content.
 */
using System.Windows.Controls;

namespace SolarRooftop.MVVM.Views.Controls
{
    public partial class Control2DTreePreview : UserControl
    {
        public Control2DTreePreview()
        {
            InitializeComponent();
        }
    }
}
