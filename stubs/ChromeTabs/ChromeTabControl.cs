// Stand-in for the ChromeTabs package (browser-like tabs for WPF): a plain WPF TabControl whose
// tabs can be pinned and whose prepared tab containers are handed to the program.
using System;
using System.Windows;
using System.Windows.Controls;

namespace ChromeTabs
{
    public class ChromeTabControl : TabControl
    {
        /// <summary>Raised when a tab is made ready for its model, so the program can set it up.</summary>
        public event EventHandler<ContainerOverrideEventArgs> ContainerItemPreparedForOverride;

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new ChromeTabItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is ChromeTabItem;
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            ContainerItemPreparedForOverride?.Invoke(this, new ContainerOverrideEventArgs(item, element as ChromeTabItem));
        }
    }

    public class ChromeTabItem : TabItem
    {
        public static readonly DependencyProperty IsPinnedProperty = DependencyProperty.Register(
            nameof(IsPinned), typeof(bool), typeof(ChromeTabItem), new PropertyMetadata(false));

        public bool IsPinned
        {
            get => (bool)GetValue(IsPinnedProperty);
            set => SetValue(IsPinnedProperty, value);
        }
    }

    public class ContainerOverrideEventArgs : EventArgs
    {
        public ContainerOverrideEventArgs(object model, ChromeTabItem tabItem)
        {
            Model = model;
            TabItem = tabItem;
        }

        public bool Handled { get; set; }

        public object Model { get; }

        public ChromeTabItem TabItem { get; }
    }
}
