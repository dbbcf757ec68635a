using System.Windows;

namespace Pelvilor.Common.Universal
{
    /// <summary>
    /// Object used to display a list of Pages in an <see cref="INavigator"/> or ContentNavigator.
    /// </summary>
    public class NavigatorItemViewModel
    {
        /// <summary>
        /// Page shown for the item
        /// </summary>
        public object Page { get; set; }

        /// <summary>
        /// Specified if the item can be opened now, or if some condition must be met first.
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Title of the page, to be displayed in a TabbedDocument or the menu on the left.
        /// </summary>
        public object Header { get; set; }

        /// <summary>
        /// Id of the item
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Always returns Visible; IsEnabled has no effect on it, so every item is shown whether or
        /// not it can be opened yet.
        /// </summary>
        public Visibility IsVisible
        {
            get { return Visibility.Visible; }
        }
    }

}
