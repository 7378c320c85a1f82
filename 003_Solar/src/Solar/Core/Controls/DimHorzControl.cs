using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Solar.Core.Controls
{
    /// <summary>
    /// A horizontal dimension line over the control's full width, with a tick at each end.
    /// </summary>
    public class DimHorzControl : Control
    {
        protected override void OnRender(DrawingContext drawingContext)
        {
            var pen = new Pen(Foreground, 1);
            double y = ActualHeight / 2;
            drawingContext.DrawLine(pen, new Point(0, y), new Point(ActualWidth, y));
            drawingContext.DrawLine(pen, new Point(0, 0), new Point(0, ActualHeight));
            drawingContext.DrawLine(pen, new Point(ActualWidth, 0), new Point(ActualWidth, ActualHeight));
        }
    }
}
