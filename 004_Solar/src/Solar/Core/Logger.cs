using System;
using System.Linq;
using Solar.Standalone.Exceptions;
using Solar.Standalone.Windows;

namespace Solar.Core
{
    /// <summary>
    /// Writes errors to the command line of the current drawing. A window with the details opens
    /// only when the caller asks for one.
    /// </summary>
    public static class Logger
    {
        private static int _windowsNumber;

        public static void Error(this Exception exception)
        {
            Error(exception, false);
        }

        /// <summary>
        /// A UserException's message is meant for the user and is written as it is; any other
        /// error is written with its type and, when includeCaller is set, the method it came from.
        /// </summary>
        public static void Error(Exception exception, bool showWindow = false, bool includeCaller = true)
        {
            var text = exception is UserException ? exception.Message : exception.GetType().Name + ": " + exception.Message;
            if (includeCaller && exception.TargetSite != null)
            {
                text += " (" + exception.TargetSite.Name + ")";
            }

            WriteLine(text);
            if (showWindow)
            {
                ShowWindow(exception);
            }
        }

        /// <summary>
        /// Messages laid out as "CODE||text||details" are written as "CODE: text details".
        /// </summary>
        public static void Error(string message)
        {
            var parts = message.Split(new[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
            WriteLine(parts.Length > 1 ? parts[0] + ": " + string.Join(" ", parts.Skip(1).Select(p => p.Trim())) : message);
        }

        private static void WriteLine(string text)
        {
            AcadUtility.ActiveDocument?.Editor.WriteMessage("\n" + text + "\n");
        }

        /// <summary>
        /// Kept apart from Error so that writing an error never needs the window classes loaded.
        /// Each stack trace window opens a little beside the one before.
        /// </summary>
        private static void ShowWindow(Exception exception)
        {
            if (exception is UserException)
            {
                UIUtility.ShowModalWindow(new ErrorWindow(exception.Message));
                return;
            }

            var window = new WindowStackTraceErrorMessage(exception, _windowsNumber);
            window.SetWindowPositionAndShiftItIfSecond(_windowsNumber++);
        }
    }
}
