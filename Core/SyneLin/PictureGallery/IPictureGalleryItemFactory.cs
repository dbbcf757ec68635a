using SyneLin.PictureGallery.Model;

namespace SyneLin.PictureGallery
{
    public interface IPictureGalleryItemFactory
    {
        PictureGalleryItem CreateItem();
    }
}
