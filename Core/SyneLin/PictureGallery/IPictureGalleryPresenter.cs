using System.IO;
using CI.GraphicModel;
using CI.SceneDrw2D;
using SyneLin.PictureGallery.Model;

namespace SyneLin.PictureGallery
{
    /// <summary>
    /// What draws the gallery's pictures of one kind, known by its presenter id.
    /// </summary>
    public interface IPictureGalleryPresenter
    {
        string PresenterID { get; }

        /// <summary>
        /// Draws the picture of the item, with its settings, from the viewport or the 2D scene given
        /// (scale times the presenter's size) into the stream as PNG.
        /// </summary>
        void CreatePicture(Stream stream, PictureGalleryItem item, IViewport viewport, int scale, Scene2D scene);
    }
}
