/*
 * Shows an exception in a WPF window: the constructor that takes an exception fills a short
 * message and a full text box from it, then opens the window itself. Buttons copy the full text to
 * the clipboard or close the window. SetWindowPositionAndShiftItIfSecond sets the position from a
 * window number.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace Solar.Standalone.Windows
{
    /// <summary>
    /// Интерлогика для WindowStackTraceErrorMessage.xaml
    /// </summary>
    public partial class WindowStackTraceErrorMessage : Window
    {
        public WindowStackTraceErrorMessage()
        {
            InitializeComponent();
        }

        Exception _ex;
        int _windowNumber = 0;
        /// <summary>
        /// ex must not be null, because its Message is read at once.
        /// </summary>
        public WindowStackTraceErrorMessage(Exception ex, int windowNumber) : this()
        {
            _ex = ex;
            _windowNumber = windowNumber;

            MessageTextBlock.Text = "Текст ошибки:" + _ex.Message;
            // Exception.ToString gives the type, message, stack trace and inner exceptions, so
            // this box holds more than the message line.
            DetailsTextBox.Text = _ex.ToString();

            Show();
        }

        /// <summary>
        /// Суть ошибки
        /// </summary>
        public string StackTrace
        {
            get { return _ex.StackTrace; }
        }
        /// <summary>
        /// Тест ошибки
        /// </summary>
        public string Message
        {
            get { return _ex.Message; }
        }

        private void ButtonClipboardCopy_Click(object sender, RoutedEventArgs e)
        {
            Clipboard.SetText(DetailsTextBox.Text);
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
        }

        public void SetWindowPositionAndShiftItIfSecond(int windowNumber)
        {
            this.Left = 500;
            this.Top = 300;

            int shiftLeft = 20;
            int shiftTop = 20;
            int maxNumberInRow = 3;

            this.Left += shiftLeft * windowNumber;
            // Left keeps growing, but Top repeats every three windows: for number 4, Left is 580
            // and Top is 320 (4 % 3 = 1).
            this.Top += (windowNumber % maxNumberInRow) * shiftTop;
        }

        private void Window_Initialized(object sender, EventArgs e)
        {
        }
    }
}
