// Stand-in for Telerik UI for WPF's context menu (Telerik.Windows.Controls.RadContextMenu): a WPF context menu
// that raises ItemClick with the clicked item as the original source.
using System;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows
{
    public class RadRoutedEventArgs : RoutedEventArgs
    {
        public RadRoutedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {
        }
    }
}

namespace Telerik.Windows.Controls
{
    public class RadMenuItem : MenuItem
    {
    }

    public class RadContextMenu : ContextMenu
    {
        public RadContextMenu()
        {
            AddHandler(MenuItem.ClickEvent, new RoutedEventHandler((s, e) => ItemClick?.Invoke(this, new RadRoutedEventArgs(e.RoutedEvent, e.OriginalSource))));
        }

        public event EventHandler<RadRoutedEventArgs> ItemClick;

        public static RadContextMenu GetContextMenu(UIElement element)
        {
            return ((FrameworkElement)element).ContextMenu as RadContextMenu;
        }

        public static void SetContextMenu(UIElement element, RadContextMenu menu)
        {
            ((FrameworkElement)element).ContextMenu = menu;
        }
    }
}
