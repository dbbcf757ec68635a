using System.Windows.Controls;

namespace Pelvilor.Universal.Views
{
    /// <summary>
    /// The facade options dialog's content, its markup in FacadeOptionsView.xaml (no XAML of it
    /// is in the first commit); its data context is a FacadeOptionsViewModel.
    /// </summary>
    public partial class FacadeOptionsView : UserControl
    {
        public FacadeOptionsView()
        {
            InitializeComponent();
        }
    }
}
