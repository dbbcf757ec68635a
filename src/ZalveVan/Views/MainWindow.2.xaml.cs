/*
 * Code-behind for the main window. It shows command-line arguments in debug mode and copies pin
 * state from tab view models into tab containers. It refuses to close while any tab cannot close,
 * and otherwise saves the window state first. It passes dropped files to the view model's open
 * command. Once the native handle exists, it installs a message hook, since FromVisual yields no
 * HwndSource before then.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using ChromeTabs;
using Licensing;
using ZalveVan.ViewModels;
using System.Windows.Shell;
using PrideZa.Diagnostics;
using Pelvilor.Common;

namespace ZalveVan.Views
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public sealed partial class MainWindow : Pelvilor.Common.Window
    {
        public MainWindow()
        {
            InitializeComponent();

            if (AppArgs.Instance.IsDebug)
            {
                // The raw argument array, whose first element is the program path, becomes the
                // content of PART_AppInfo2.
                AddCommandLineArgsView(Environment.GetCommandLineArgs());
            }
        }

        void AddCommandLineArgsView(System.Collections.IEnumerable arguments)
        {
            var ctrl = new CommandLineArgsView();
            ctrl.Content = arguments;
            PART_AppInfo2.Content = ctrl;
        }

        private void ChromeTabControl_ContainerItemPreparedForOverride(object sender, ContainerOverrideEventArgs e)
        {
            e.Handled = true;

            // Pin state is copied only when both a tab container and a TabPageViewModel are
            // present. The event is marked handled either way.
            if (e.TabItem != null)
            {
                var tabVm = e.Model as TabPageViewModel;
                if (tabVm != null)
                {
                    e.TabItem.IsPinned = tabVm.IsPinned.Value;
                }
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            var vm = this.DataContext as MainWindowViewModel;
            if (vm != null)
            {
                // When any tab cannot close, Cancel keeps the window open and no state is saved.
                if (!vm.CanCloseAllTabs())
                {
                    // Abort window closing
                    e.Cancel = true;
                }
                else
                {
                    // The WindowState enum is stored as an int setting before the window goes
                    // away; for example, Maximized is saved as 2.
                    Settings.Default.MainWindowState = (int)this.WindowState;
                    Settings.Default.Save();
                }
            }
        }

        private void Window_Drop(object sender, DragEventArgs e)
        {
            bool holdsFiles = e.Data.GetDataPresent(DataFormats.FileDrop);
            if (holdsFiles)
            {
                var droppedFiles = (string[])e.Data.GetData(DataFormats.FileDrop);

                var vm = this.DataContext as MainWindowViewModel;
                vm.OpenFilesCommand.Execute(droppedFiles);
            }
        }

        private void Window_SourceInitialized(object sender, EventArgs e)
        {
            try
            {
                // A failure while enabling blur is logged and does not stop the hook from being
                // installed below.
                EnableBlur(this, AppArgs.Instance.IsBlurEnable);
            }
            catch (Exception ex)
            {
                ideaLogger.Error(IoC.Translate("Ex_Blur"), ex);
            }

            var source = PresentationSource.FromVisual(this) as HwndSource;
            if (source is null)
                return;

            source.AddHook(WindowProc);
        }

        nint WindowProc(nint hwnd, int msg, nint wParam, nint lParam, ref bool handled)
        {
            switch (msg)
            {
                case 0x0024:
                    /* WM_GETMINMAXINFO */
                    WmGetMinMaxInfo(hwnd, lParam, this);
                    // Marking the message handled stops WPF from passing it on after
                    // WmGetMinMaxInfo has dealt with it.
                    handled = true;
                    break;

                // The lParam is narrowed to 32 bits only as a probe, and the result is discarded.
                // If the value does not fit, the message is marked handled so WPF skips it;
                // otherwise it passes through unchanged.
                case 0x0084:
                    /* WM_NCHITTEST */
                    try
                    {
                        ((IntPtr)lParam).ToInt32();
                    }
                    catch (OverflowException)
                    {
                        handled = true;
                    }

                    break;
            }

            return IntPtr.Zero;
        }

        private static readonly IIdeaLogger ideaLogger = IdeaLogger.CreateLogger(nameof(MainWindow));
    }
}
