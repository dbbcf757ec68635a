using System.Windows.Controls;

namespace Pelvilor.Purlins.Views
{
    /// <summary>
    /// The markup of SameSpanView in code (the first commit holds no SameSpanView.xaml): its view model
    /// as the resource ModuleViewBase reads.
    /// </summary>
    public partial class SameSpanView
    {
        private readonly StackPanel buttonPanel = new StackPanel();

        private void InitializeComponent()
        {
            Resources["ViewModel"] = new ViewModels.SameSpanViewModel();
            Content = buttonPanel;
        }
    }
}
