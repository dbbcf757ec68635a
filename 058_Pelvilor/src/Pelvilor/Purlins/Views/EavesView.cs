using System.Windows.Controls;

namespace Pelvilor.Purlins.Views
{
    /// <summary>
    /// The markup of EavesView in code (the first commit holds no EavesView.xaml).
    /// </summary>
    public partial class EavesView
    {
        private readonly StackPanel actionPanel = new StackPanel();

        private void InitializeComponent()
        {
            Resources["ViewModel"] = new ViewModels.EavesViewModel();
            Content = actionPanel;
        }
    }
}
