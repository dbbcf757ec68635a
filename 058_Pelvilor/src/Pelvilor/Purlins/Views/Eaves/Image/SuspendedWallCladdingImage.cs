namespace Pelvilor.Purlins.Views.Eaves.Image
{
    /// <summary>
    /// The markup of SuspendedWallCladdingImage in code (the first commit holds no
    /// SuspendedWallCladdingImage.xaml).
    /// </summary>
    public partial class SuspendedWallCladdingImage
    {
        private void InitializeComponent()
        {
        }
    }
}
