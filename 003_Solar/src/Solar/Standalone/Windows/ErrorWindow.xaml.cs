/*
 * Shows an error message in a window that sizes itself to the text, and becomes freely resizable
 * with no size cap once the text overflows its scroller.
 */
namespace Solar.Standalone.Windows {
public partial class ErrorWindow : System.Windows.Window {
	public ErrorWindow() {
		this.InitializeComponent();
		Message = string.Empty;
		// Sizing is chosen only once, when the window's native handle is created, so setting
		// Message later does not re-run it.
		SourceInitialized += new System.EventHandler(AdjustSizing);
	}

	public ErrorWindow(string message) : this() {
		Message = message;
	}

	public string Message {
		get {
			return MessageBox.Text;
		}
		set {
			MessageBox.Text = value;
		}
	}

	void AdjustSizing(object sender, System.EventArgs e) {
		// A visible scroll bar in either direction means the text does not fit.
		if (MessageScroller.ComputedVerticalScrollBarVisibility == System.Windows.Visibility.Visible ||
			MessageScroller.ComputedHorizontalScrollBarVisibility == System.Windows.Visibility.Visible) {
			ResizeMode = System.Windows.ResizeMode.CanResize;
			SizeToContent = System.Windows.SizeToContent.Manual;
			this.MaxWidth = double.PositiveInfinity;
			this.MaxHeight = double.PositiveInfinity;
		} else {
			ResizeMode = System.Windows.ResizeMode.NoResize;
			SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
		}
	}

	void CloseButton_Click(object sender, System.Windows.RoutedEventArgs e) {
		Close();
	}
}
} // namespace Solar.Standalone.Windows
