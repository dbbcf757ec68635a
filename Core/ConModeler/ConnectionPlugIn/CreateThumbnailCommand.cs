using System.IO;
using CI.GraphicModel;
using SyneLin.PictureGallery;
using SyneLin.PictureGallery.Model;

namespace ConModeler.ConnectionPlugIn
{
    public class CreateThumbnailCommandArg
    {
        public CreateThumbnailCommandArg(IConnEditorItem connection, IPictureGalleryPresenter presenter, string fileName)
        {
            Presenter = presenter;
            FileName = fileName;
        }

        public IPictureGalleryPresenter Presenter { get; }

        public string FileName { get; }
    }

    /// <summary>
    /// Writes the thumbnail of a connection: its isometric view, drawn by the gallery's presenter in a
    /// viewport of its own (the renderer's stand-in), into the file the argument names.
    /// </summary>
    public static class CreateThumbnailCommand
    {
        public static void Execute(CreateThumbnailCommandArg arg)
        {
            var item = new PictureGalleryItem { PresenterID = arg.Presenter.PresenterID };
            item.Setup.Add(new SetupItem { Key = "Viewport.TypeOfView", Value = (int)ViewType.Isonometric, ValueType = typeof(int).ToString() });
            item.FileName = arg.FileName;
            using (var file = File.Create(arg.FileName))
            {
                arg.Presenter.CreatePicture(file, item, new Viewport(), 1, null);
            }
        }
    }
}
