/*
 * Code-behind for a WPF user control; constructing it only loads the element tree declared in its
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Pelvilor.Common.Helpers;

namespace Pelvilor.Common.Views
{
    /// <summary>
    /// Interaction logic for WindowHeaderView.xaml
    /// </summary>
    public partial class WindowHeaderView : UserControl
    {
        public WindowHeaderView()
        {
            // Must run before any named element is used.
            InitializeComponent();
        }
    }
}
