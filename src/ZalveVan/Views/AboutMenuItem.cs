/*
 * A menu item whose submenu follows the mouse: it opens on enter and closes on leave without
 * waiting for a click, and a left press runs its bound command directly. Each handler calls the
 * base first and then marks the event handled.
 */
using System.Windows;
using System.Windows.Input;
using ZalveVan.ViewModels;

namespace ZalveVan.Views
{
    public class AboutMenuItem : System.Windows.Controls.MenuItem
    {
        //https://stackoverflow.com/questions/1306011/how-do-i-fix-my-wpf-menuitem-so-that-it-doesnt-steal-focus-from-all-other-contro/1462602#1462602
        protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            IsSubmenuOpen = true;
            e.Handled = true;
        }

        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            IsSubmenuOpen = false;
            e.Handled = true;
        }

        protected override void OnPreviewMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);

            // The command runs on the preview press, before the item's own click handling. If the
            // command is null or cannot execute, the event stays unhandled and normal processing
            // continues.
            if (Command != null)
            {
                if (Command.CanExecute(CommandParameter))
                {
                    Command.Execute(CommandParameter);
                    e.Handled = true;
                }
            }
        }

        protected override void OnSubmenuOpened(RoutedEventArgs e)
        {

            base.OnSubmenuOpened(e);
            // Clears the header's highlight once the submenu has opened.
            IsHighlighted = false;
            e.Handled = true;
        }
    }
}
