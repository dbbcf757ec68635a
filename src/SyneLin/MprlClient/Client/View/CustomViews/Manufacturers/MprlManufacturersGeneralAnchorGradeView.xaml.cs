/*
 * WPF user control whose content is defined entirely in its XAML markup.
 */
using System.Windows.Controls;

namespace SyneLin.MprlClient.Client.View.CustomViews.Manufacturers
{
    /// <summary>
    /// Interaction logic for MprlManufacturersGeneralAnchorGradeView.xaml
    /// </summary>
    public partial class MprlManufacturersGeneralAnchorGradeView : UserControl
    {
        public MprlManufacturersGeneralAnchorGradeView()
        {
            // Loads the XAML-defined layout; without this call the control has no content.
            InitializeComponent();
        }
    }
}
