/*
 * A user control whose code-behind only loads its XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;
using Prism.Events;

namespace Pelvilor.Purlins.Views
{
    /// <summary>
    /// Interaction logic for PurlinsHomeView.xaml
    /// </summary>
    public partial class PurlinsHomeView : UserControl
    {
        public PurlinsHomeView()
        {
            InitializeComponent();
        }
    }
}
