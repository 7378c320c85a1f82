using System.Windows;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace Solar.Core
{
    public static class UIUtility
    {
        /// <summary>
        /// Shows the window modal to the CAD program's main window.
        /// </summary>
        public static bool? ShowModalWindow(Window window)
        {
            return Application.ShowModalWindow(null, window);
        }

        public static void ShowError(string message)
        {
            Application.ShowAlertDialog(message);
        }
    }
}
