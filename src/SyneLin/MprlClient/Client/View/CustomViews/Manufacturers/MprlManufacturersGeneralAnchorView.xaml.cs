/*
 * Code-behind for a WPF user control that adds no logic of its own.
 */
using System.Windows.Controls;

namespace SyneLin.MprlClient.Client.View.CustomViews.Manufacturers
{
    /// <summary>
    /// Interaction logic for MprlManufacturersGeneralAnchorView.xaml
    /// </summary>
    public partial class MprlManufacturersGeneralAnchorView : UserControl
    {
        public MprlManufacturersGeneralAnchorView()
        {
            // Builds the child elements declared in the XAML.
            InitializeComponent();
        }
    }
}
