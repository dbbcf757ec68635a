using System.Windows.Controls;

namespace Pelvilor.Purlins.Views.Eaves.Image
{
    /// <summary>
    /// Base of the eaves wall-cladding drawings (SuspendedWallCladdingImage) that
    /// WallCladdingImageTemplateSelector's templates show.
    /// </summary>
    public abstract class WallCladdingImage : UserControl
    {
    }
}
