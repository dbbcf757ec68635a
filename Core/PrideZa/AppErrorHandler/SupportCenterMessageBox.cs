using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using PrideZa.AppErrorHandler.Properties;
using PrideZa.Diagnostics;

namespace PrideZa.AppErrorHandler
{
    /// <summary>
    /// The error dialog of a failure linked to the support center: its title and message, and a button
    /// that opens the support-center page once its address is known.
    /// </summary>
    public class SupportCenterMessageBox : BaseMessageBox
    {
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("apperr.supportcentermsgbox");
        private readonly TaskCompletionSource<bool> closed = new TaskCompletionSource<bool>();
        private readonly Path icon = new Path { Width = 32, Height = 32, Margin = new Thickness(10), Stretch = System.Windows.Media.Stretch.Uniform, VerticalAlignment = VerticalAlignment.Top };
        private readonly Task<string> supportCenterUrlTask;
        private readonly Button supportCenterButton = new Button { Content = Resource.OpenSupportCenter, MinWidth = 80, Margin = new Thickness(5, 0, 0, 0), IsEnabled = false };

        public SupportCenterMessageBox(ContentControl owner, ContentControl defaultOwner, string title, string message, Task<string> supportCenterUrlTask, bool showLicenseButton, MessageDesigns design)
        {
            this.supportCenterUrlTask = supportCenterUrlTask;
            Design = design;
            Title = title;
            Width = 480;
            SizeToContent = SizeToContent.Height;
            if (owner != null)
                Owner = (Window)owner;
            else if (defaultOwner is Window window && window.IsActive)
                Owner = window;
            else if (TryToFindOwnerWindow() is Window active && active != this)
                Owner = active;
            WindowStartupLocation = Owner == null ? WindowStartupLocation.CenterScreen : WindowStartupLocation.CenterOwner;

            var text = new StackPanel { Margin = new Thickness(10) };
            text.Children.Add(new TextBlock { Text = title, FontWeight = FontWeights.Bold, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 0, 0, 10) });
            text.Children.Add(new TextBlock { Text = message, TextWrapping = TextWrapping.Wrap });
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(10) };
            supportCenterButton.Click += (s, e) => OpenSupportCenter();
            var okButton = new Button { Content = "OK", MinWidth = 80, Margin = new Thickness(5, 0, 0, 0) };
            okButton.Click += (s, e) => Close();
            buttons.Children.Add(supportCenterButton);
            buttons.Children.Add(okButton);
            var body = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            DockPanel.SetDock(icon, Dock.Left);
            body.Children.Add(buttons);
            body.Children.Add(icon);
            body.Children.Add(text);
            Content = body;

            Closed += (s, e) => closed.TrySetResult(true);
            Loaded += async (s, e) => await EnableSupportCenterButtonAsync();
        }

        protected override Path GetIconPath() => icon;

        public async Task WaitForDialogToClose()
        {
            await closed.Task;
        }

        private async Task EnableSupportCenterButtonAsync()
        {
            try
            {
                supportCenterButton.IsEnabled = !string.IsNullOrEmpty(await supportCenterUrlTask);
            }
            catch (Exception ex)
            {
                ideaLogger.LogWarning("The support center address could not be had", ex);
            }
        }

        private void OpenSupportCenter()
        {
            string url = supportCenterUrlTask.Result;
            ideaLogger.LogDebug("Opening the support center page {Url}", url);
            try
            {
                Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                ideaLogger.LogError("Failed to open the support center page " + url, ex);
            }

            Close();
        }
    }
}
