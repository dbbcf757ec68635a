namespace Pelvilor.Purlins.Views.Eaves.Image
{
    /// <summary>
    /// The markup of SuspendedWallCladdingImage in code (there is no
    /// SuspendedWallCladdingImage.xaml).
    /// </summary>
    public partial class SuspendedWallCladdingImage
    {
        private void InitializeComponent()
        {
        }
    }
}
