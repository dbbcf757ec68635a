using System.Windows.Controls;

namespace Pelvilor.Universal.Views
{
    /// <summary>
    /// The trimmer options dialog's content, its markup in UniversalOptionsView.xaml; its data
    /// context is a UniversalOptionsViewModel.
    /// </summary>
    public partial class UniversalOptionsView : UserControl
    {
        public UniversalOptionsView()
        {
            InitializeComponent();
        }
    }
}
