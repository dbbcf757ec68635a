namespace Pelvilor.Purlins.Views
{
    /// <summary>
    /// The markup of DeflectionArrow in code (the first commit holds no DeflectionArrow.xaml).
    /// </summary>
    public partial class DeflectionArrow
    {
        private void InitializeComponent()
        {
        }
    }
}
