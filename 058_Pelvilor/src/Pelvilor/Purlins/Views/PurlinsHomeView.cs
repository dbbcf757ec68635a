namespace Pelvilor.Purlins.Views
{
    /// <summary>
    /// The markup of PurlinsHomeView in code (the first commit holds no PurlinsHomeView.xaml).
    /// </summary>
    public partial class PurlinsHomeView
    {
        private void InitializeComponent()
        {
        }
    }
}
