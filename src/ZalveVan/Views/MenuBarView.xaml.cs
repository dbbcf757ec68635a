/*
 * Wires the menu bar's window-close command and reveals two Spanish-language menu items only when
 * a specific command-line flag is present. AboutMenuItem makes a menu item behave like a plain
 * button: it highlights on hover, runs its command on a left press and keeps its submenu from
 * opening.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZalveVan.Views
{
    /// <summary>
    /// Interaction logic for MenuBarView.xaml
    /// </summary>
    public partial class MenuBarView : UserControl
    {
        public MenuBarView()
        {
            InitializeComponent();
            // Binding the routed close command here lets any menu item using
            // SystemCommands.CloseWindowCommand close the window hosting this control.
            CommandBindings.Add(new(SystemCommands.CloseWindowCommand, OnCloseWindow));
            HandleVisibilityOfSpanishLanguage();
        }

        private void OnCloseWindow(object target, ExecutedRoutedEventArgs e)
        {
            SystemCommands.CloseWindow(Window.GetWindow(this));
        }

        private void HandleVisibilityOfSpanishLanguage()
        {
            // Without the flag, both items keep the visibility they had after InitializeComponent.
            if (Pelvilor.Common.CommandLineArgs.Contains(Pelvilor.Common.CustomCommandLineOptions.TalveDexCalculatorArg))
            {
                this.menuItemSpanishReportLanguage.Visibility = System.Windows.Visibility.Visible;
                this.menuItemSpanishLanguage.Visibility = System.Windows.Visibility.Visible;
            }
        }
    }

    public class AboutMenuItem : MenuItem
    {
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            IsHighlighted = true;
            // avoid submenu popup opening
            e.Handled = true;
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            IsHighlighted = false;
            // avoid submenu popup opening
            e.Handled = true;
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            // This runs on the preview press, before normal click handling; the event is marked
            // handled only when the command actually ran.
            if (Command != null && Command.CanExecute(CommandParameter))
            {
                Command.Execute(CommandParameter);
                e.Handled = true;
            }
        }

        protected override void OnSubmenuOpened(RoutedEventArgs e)
        {
            base.OnSubmenuOpened(e);
            // Any submenu is closed as soon as it opens, so child items never show.
            IsSubmenuOpen = false;
            e.Handled = true;
        }
    }
}
