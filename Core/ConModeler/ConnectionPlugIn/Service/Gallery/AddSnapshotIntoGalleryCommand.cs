using System;
using System.IO;
using System.Windows;
using CI.GraphicModel;
using SyneLin.PictureGallery;
using SyneLin.PictureGallery.Model;

namespace ConModeler.ConnectionPlugIn.Service.Gallery
{
    public class AddSnapshotIntoGalleryCommandArg
    {
        public AddSnapshotIntoGalleryCommandArg(IViewport viewport, IPictureGalleryPresenter presenter, IPictureGalleryController controller, ConnectionDrawingSetup drawingSetup, CheckSetupData checkSetup, string projectPathRoot, Guid connectionId, Window owner)
        {
            Viewport = viewport;
            Presenter = presenter;
            Controller = controller;
            DrawingSetup = drawingSetup;
            CheckSetup = checkSetup;
            ConnectionId = connectionId;
        }

        public IViewport Viewport { get; }

        public IPictureGalleryPresenter Presenter { get; }

        public IPictureGalleryController Controller { get; }

        public ConnectionDrawingSetup DrawingSetup { get; }

        public CheckSetupData CheckSetup { get; }

        public Guid ConnectionId { get; }
    }

    /// <summary>
    /// Adds the picture of a connection's viewport to the gallery, with the drawing and check setup it
    /// was drawn with (each public property as DrawingSetup.&lt;name&gt; or CheckSetup.&lt;name&gt;, an
    /// enum as its name).
    /// </summary>
    public class AddSnapshotIntoGalleryCommand
    {
        public void Execute(AddSnapshotIntoGalleryCommandArg arg)
        {
            var item = arg.Controller.GetFactory().CreateItem();
            item.PresenterID = arg.Presenter.PresenterID;
            item.ConnectionId = arg.ConnectionId;
            AddSetup(item, "DrawingSetup.", arg.DrawingSetup);
            AddSetup(item, "CheckSetup.", arg.CheckSetup);
            using (var stream = new MemoryStream())
            {
                Draw(arg, item, stream);
                arg.Controller.AddPicture(item, stream.ToArray());
            }
        }

        protected virtual void Draw(AddSnapshotIntoGalleryCommandArg arg, PictureGalleryItem item, Stream stream)
        {
            arg.Presenter.CreatePicture(stream, item, arg.Viewport, 1, null);
        }

        private static void AddSetup(PictureGalleryItem item, string prefix, object setup)
        {
            if (setup == null)
            {
                return;
            }

            foreach (var property in setup.GetType().GetProperties())
            {
                object value = property.GetValue(setup);
                if (value != null && (value.GetType().IsPrimitive || value is Enum || value is string))
                {
                    item.Setup.Add(new SetupItem
                    {
                        Key = prefix + property.Name,
                        Value = value is Enum ? value.ToString() : value,
                        ValueType = (value is Enum ? typeof(string) : value.GetType()).ToString()
                    });
                }
            }
        }
    }

    /// <summary>
    /// Adds the 2D picture of a connection's check results, as the check and drawing setup select them,
    /// to the gallery.
    /// </summary>
    public class AddScene2DIntoGalleryCommand : AddSnapshotIntoGalleryCommand
    {
        protected override void Draw(AddSnapshotIntoGalleryCommandArg arg, PictureGalleryItem item, Stream stream)
        {
            var connection = (arg.Presenter as GallerySupportForConnection2D)?.Connection;
            var scene = connection?.CheckResultsScene(arg.CheckSetup, arg.DrawingSetup, connection.GetCheckResultsDataSaved(arg.CheckSetup));
            arg.Presenter.CreatePicture(stream, item, null, 1, scene);
        }
    }
}
