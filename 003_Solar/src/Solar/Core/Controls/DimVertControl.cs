using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Solar.Core.Controls
{
    /// <summary>
    /// A vertical dimension line over the control's full height, with a tick at each end.
    /// </summary>
    public class DimVertControl : Control
    {
        protected override void OnRender(DrawingContext drawingContext)
        {
            var pen = new Pen(Foreground, 1);
            double x = ActualWidth / 2;
            drawingContext.DrawLine(pen, new Point(x, 0), new Point(x, ActualHeight));
            drawingContext.DrawLine(pen, new Point(0, 0), new Point(ActualWidth, 0));
            drawingContext.DrawLine(pen, new Point(0, ActualHeight), new Point(ActualWidth, ActualHeight));
        }
    }
}
