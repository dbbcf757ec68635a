using System;

namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>
    /// A design item published to the connection library, with the ids of its uploaded picture and project.
    /// </summary>
    public class CdiPublishData : ICdiPublishData
    {
        public ConDesignItem ConDesignItem { get; set; }
        public Guid PictureUploadId { get; set; }
        public Guid ProjectUploadId { get; set; }
    }
}
