/*
 * Publish payload that pairs a design item with Guid ids for its uploaded picture and project.
 */
using System;
using Newtonsoft.Json;

namespace PrideZa.ConDesignProposer.Common
{
    public interface ICdiPublishData
    {
        ConDesignItem ConDesignItem { get; set; }

        Guid PictureUploadId { get; set; }

        Guid ProjectUploadId { get; set; }
    }
}
