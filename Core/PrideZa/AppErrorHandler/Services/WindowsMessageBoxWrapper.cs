using System.Windows;
using PrideZa.AppErrorHandler.Interfaces;

namespace PrideZa.AppErrorHandler.Services
{
    /// <summary>
    /// The system's own message box, for when the error handler's dialog cannot be shown.
    /// </summary>
    public class WindowsMessageBoxWrapper : IWindowsMessageBoxWrapper
    {
        public void ShowCriticalDialog(string message, string title) => MessageBox.Show(message, title, MessageBoxButton.OK, MessageBoxImage.Stop);

        public void ShowErrorDialog(string message, string title) => MessageBox.Show(message, title, MessageBoxButton.OK, MessageBoxImage.Error);

        public void ShowWarningDialog(string message, string title) => MessageBox.Show(message, title, MessageBoxButton.OK, MessageBoxImage.Warning);
    }
}
