using System;
using System.Collections.Generic;

namespace SyneLin.PictureGallery.Model
{
    /// <summary>
    /// A picture of the gallery: the presenter that draws it, the connection it shows, the settings it
    /// was drawn with and the file it is kept in.
    /// </summary>
    public class PictureGalleryItem
    {
        public Guid Id { get; set; }

        public string PresenterID { get; set; }

        public Guid ConnectionId { get; set; }

        public IList<SetupItem> Setup { get; set; } = new List<SetupItem>();

        public string FileName { get; set; }
    }
}
