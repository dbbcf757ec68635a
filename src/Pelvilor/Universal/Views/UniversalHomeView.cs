using System.Windows.Controls;
using Pelvilor.Universal.ViewModels;

namespace Pelvilor.Universal.Views
{
    /// <summary>
    /// The Universal product's home tab (the shell opens it from its UniversalModuleButton).
    /// </summary>
    internal partial class UniversalHomeView : UserControl
    {
        public UniversalHomeView(UniversalHomeViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
