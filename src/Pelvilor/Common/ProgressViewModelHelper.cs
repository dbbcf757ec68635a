/*
 * Extension methods that switch a ProgressViewModel between its running and finished states.
 */
using System.Windows;
using System.Windows.Input;

namespace Pelvilor.Common
{
public static class ProgressViewModelHelper
    {
        /// <summary>
        /// Enters indeterminate busy mode with a zero value and empty message, and makes the
        /// display visible.
        /// </summary>
        public static void SetStartProgress(this ProgressViewModel progress)
        {
            progress.IsBusy = true;
            progress.IsIndeterminate = true;
            progress.Value = 0;
            progress.Message = string.Empty;
            progress.Visibility = Visibility.Visible;
        }

        public static void SetEndProgress(this ProgressViewModel progress, string message)
        {
            progress.Value = 100;
            progress.Message = message;
            progress.Visibility = Visibility.Collapsed;
            // CommandManager raises RequerySuggested later through the dispatcher, so commands it
            // re-evaluates on the UI thread see IsBusy already false.
            CommandManager.InvalidateRequerySuggested();
            progress.IsBusy = false;
        }
    }
}
