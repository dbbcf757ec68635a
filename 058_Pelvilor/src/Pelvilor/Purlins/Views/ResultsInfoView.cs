namespace Pelvilor.Purlins.Views
{
    /// <summary>
    /// The markup of ResultsInfoView in code (the first commit holds no ResultsInfoView.xaml).
    /// </summary>
    public partial class ResultsInfoView
    {
        private void InitializeComponent()
        {
        }
    }
}
