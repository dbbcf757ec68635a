using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using SyneLin.PictureGallery.Model;

namespace SyneLin.PictureGallery
{
    /// <summary>
    /// The gallery of a project's pictures, kept in the Gallery folder under the project's root: each
    /// picture as &lt;id&gt;.png beside its item (&lt;id&gt;.json). The window that shows the gallery is
    /// not here.
    /// </summary>
    public class PictureGalleryController : IPictureGalleryController, IPictureGalleryItemFactory
    {
        private readonly List<IPictureGalleryPresenter> presenters = new List<IPictureGalleryPresenter>();

        public string GalleryDirectory { get; private set; }

        public void SetProjectRootDirectory(string projectRootDirectory)
        {
            GalleryDirectory = Path.Combine(projectRootDirectory, "Gallery");
        }

        public void RegisterPresenter(IPictureGalleryPresenter presenter)
        {
            presenters.Add(presenter);
        }

        public IList<IPictureGalleryPresenter> GetPresenter(string presenterId)
        {
            return presenters.Where(p => p.PresenterID == presenterId).ToList();
        }

        public IPictureGalleryItemFactory GetFactory()
        {
            return this;
        }

        public PictureGalleryItem CreateItem()
        {
            return new PictureGalleryItem { Id = Guid.NewGuid() };
        }

        public void AddPicture(PictureGalleryItem item, byte[] picture)
        {
            Directory.CreateDirectory(GalleryDirectory);
            item.FileName = Path.Combine(GalleryDirectory, item.Id + ".png");
            File.WriteAllBytes(item.FileName, picture);
            File.WriteAllText(Path.ChangeExtension(item.FileName, ".json"), JsonConvert.SerializeObject(item, Formatting.Indented));
        }
    }
}
