namespace Pelvilor.Purlins.Views
{
    /// <summary>
    /// The markup of DeflectionArrow in code (there is no DeflectionArrow.xaml).
    /// </summary>
    public partial class DeflectionArrow
    {
        private void InitializeComponent()
        {
        }
    }
}
