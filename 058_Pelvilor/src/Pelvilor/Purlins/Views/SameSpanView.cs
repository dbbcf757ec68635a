using System.Windows.Controls;

namespace Pelvilor.Purlins.Views
{
    /// <summary>
    /// The markup of SameSpanView in code (the first commit holds no SameSpanView.xaml).
    /// </summary>
    public partial class SameSpanView
    {
        private readonly StackPanel buttonPanel = new StackPanel();

        private void InitializeComponent()
        {
            Content = buttonPanel;
        }
    }
}
