using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Pelvilor.Common
{
    /// <summary>
    /// A modal dialog around a view: the view on top, the buttons that Button names below (OK and
    /// Yes accept, Cancel and No refuse), and an optional extra button on the left that runs
    /// UserControlAction under the text UserControlText gives. It opens over the active window.
    /// A null Button shows no buttons (the view closes the dialog itself); MenuBar, when set,
    /// stands above the view.
    /// </summary>
    public class DialogWindow : Window
    {
        private readonly ContentControl body = new ContentControl();
        private readonly ContentControl menu = new ContentControl();
        private readonly StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(8) };

        public DialogWindow(bool isScalable = false, bool isStatusBarVisible = false)
        {
            ResizeMode = isScalable ? ResizeMode.CanResizeWithGrip : ResizeMode.NoResize;
            SizeToContent = SizeToContent.WidthAndHeight;
            ShowInTaskbar = false;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            var owner = GetActiveOwnerWindow();
            if (owner != null && owner.IsLoaded)
                Owner = owner;
            var panel = new DockPanel();
            DockPanel.SetDock(menu, Dock.Top);
            DockPanel.SetDock(buttons, Dock.Bottom);
            panel.Children.Add(menu);
            panel.Children.Add(buttons);
            panel.Children.Add(body);
            base.Content = panel;
        }

        public MessageBoxButton? Button { get; set; } = MessageBoxButton.OK;

        public object MenuBar
        {
            get => menu.Content;
            set => menu.Content = value;
        }

        public Action UserControlAction { get; set; }

        public Func<string> UserControlText { get; set; }

        public new object Content
        {
            get => body.Content;
            set => body.Content = value;
        }

        public new bool? ShowDialog()
        {
            buttons.Children.Clear();
            if (UserControlAction != null)
                AddButton(UserControlText?.Invoke() ?? string.Empty, null, UserControlAction);
            switch (Button)
            {
                case MessageBoxButton.OK:
                    AddButton("OK", true);
                    break;
                case MessageBoxButton.OKCancel:
                    AddButton("OK", true);
                    AddButton(Pelvilor.Resources.Properties.Resources.Cancel, false);
                    break;
                case null:
                    break;
                default:
                    AddButton(Pelvilor.Resources.Properties.Resources.Yes, true);
                    AddButton(Pelvilor.Resources.Properties.Resources.No, false);
                    if (Button == MessageBoxButton.YesNoCancel)
                        AddButton(Pelvilor.Resources.Properties.Resources.Cancel, null);
                    break;
            }
            return base.ShowDialog();
        }

        /// <summary>
        /// The window that is active in the application, else its main window.
        /// </summary>
        public static Window GetActiveOwnerWindow()
        {
            var application = Application.Current;
            return application?.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive) ?? application?.MainWindow as Window;
        }

        private void AddButton(string text, bool? result, Action action = null)
        {
            var button = new Button { Content = text, MinWidth = 80, Margin = new Thickness(4, 0, 0, 0), IsDefault = result == true, IsCancel = result == false };
            button.Click += (s, e) =>
            {
                if (action != null)
                    action();
                else
                    DialogResult = result;
            };
            buttons.Children.Add(button);
        }
    }
}
