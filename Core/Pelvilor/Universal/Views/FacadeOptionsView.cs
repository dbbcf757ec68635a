using System.Windows.Controls;

namespace Pelvilor.Universal.Views
{
    /// <summary>
    /// The facade options dialog's content, its markup in FacadeOptionsView.xaml; its data
    /// context is a FacadeOptionsViewModel.
    /// </summary>
    public partial class FacadeOptionsView : UserControl
    {
        public FacadeOptionsView()
        {
            InitializeComponent();
        }
    }
}
