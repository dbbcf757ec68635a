using System.Windows;
using System.Windows.Controls;

namespace Pelvilor.Purlins.Views
{
    /// <summary>
    /// The markup of ResultsInfoView in code (there is no ResultsInfoView.xaml): the
    /// results' information text.
    /// </summary>
    public partial class ResultsInfoView
    {
        private void InitializeComponent()
        {
            Content = new TextBlock { Text = Pelvilor.Resources.Properties.Resources.SS_ResultsInfo, TextWrapping = TextWrapping.Wrap };
        }
    }
}
