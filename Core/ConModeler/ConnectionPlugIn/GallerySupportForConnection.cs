using System;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using CI.GraphicModel;
using CI.SceneDrw2D;
using SyneLin.PictureGallery;
using SyneLin.PictureGallery.Model;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The gallery's presenter of a connection's 3D pictures: it sets the viewport's view and
    /// projection from the item's settings (Viewport.TypeOfView, Viewport.CameraProjectionType) and
    /// renders it, 400 pixels square at scale 1. Without a viewport it draws nothing: its caller
    /// renders the viewport it holds.
    /// </summary>
    public class GallerySupportForConnection : IPictureGalleryPresenter
    {
        public const string registrationID = "ConnectionPicture3D";

        /// <summary>The picture is of the viewport its caller hands in: nothing of the connection is kept.</summary>
        public GallerySupportForConnection(IConnEditorItem connection)
        {
        }

        public string PresenterID => registrationID;

        public void CreatePicture(Stream stream, PictureGalleryItem item, IViewport viewport, int scale, Scene2D scene)
        {
            if (viewport == null)
            {
                return;
            }

            foreach (var setup in item.Setup)
            {
                if (setup.Key == "Viewport.TypeOfView")
                {
                    viewport.TypeOfView = (ViewType)Convert.ToInt32(setup.Value);
                }
                else if (setup.Key == "Viewport.CameraProjectionType")
                {
                    viewport.CameraProjectionType = (CameraProjection)Convert.ToInt32(setup.Value);
                }
            }

            viewport.ZoomFit();
            using (var bitmap = viewport.RenderToBitmap(400 * scale, 400 * scale))
            {
                bitmap.Save(stream, ImageFormat.Png);
            }
        }
    }

    /// <summary>
    /// The gallery's presenter of a connection's 2D pictures (its check results' scenes). The 2D
    /// renderer is not here: the picture is a blank bitmap of the scene's proportions, 1000 pixels wide
    /// at scale 1.
    /// </summary>
    public class GallerySupportForConnection2D : IPictureGalleryPresenter
    {
        public const string registrationID = "ConnectionPicture2D";

        public GallerySupportForConnection2D(IConnEditorItem connection)
        {
            Connection = connection;
        }

        public IConnEditorItem Connection { get; }

        public string PresenterID => registrationID;

        public void CreatePicture(Stream stream, PictureGalleryItem item, IViewport viewport, int scale, Scene2D scene)
        {
            if (scene == null || scene.Bounds.IsEmpty)
            {
                return;
            }

            int width = 1000 * scale;
            int height = Math.Max(1, (int)(width * scene.Bounds.Height / Math.Max(scene.Bounds.Width, 1e-9)));
            using (var bitmap = new System.Drawing.Bitmap(width, Math.Min(height, 4 * width)))
            {
                bitmap.Save(stream, ImageFormat.Png);
            }
        }
    }
}
