using System.Collections.Generic;
using SyneLin.PictureGallery.Model;

namespace SyneLin.PictureGallery
{
    /// <summary>
    /// The gallery of a project's pictures: its folder, the presenters that draw them and the pictures
    /// added to it.
    /// </summary>
    public interface IPictureGalleryController
    {
        void SetProjectRootDirectory(string projectRootDirectory);

        void RegisterPresenter(IPictureGalleryPresenter presenter);

        IList<IPictureGalleryPresenter> GetPresenter(string presenterId);

        IPictureGalleryItemFactory GetFactory();

        void AddPicture(PictureGalleryItem item, byte[] picture);
    }
}
