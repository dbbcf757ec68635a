using System;
using PrideZa.ConDesignProposer.Common.Impl;

namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>
    /// A connection design of a design set in the connection library.
    /// </summary>
    public class ConDesignItem : IConDesignItem
    {
        public Guid ConDesignItemId { get; set; }
        public Guid ConDesignSetId { get; set; }
        public string DesignCode { get; set; }
        public ConDesignData DesignData { get; set; }
        public string Name { get; set; }
        public string OwnerId { get; set; }
        public Guid PictureId { get; set; }
        public string Version { get; set; }
        public string CompanyName { get; set; }
        public DateTime Created { get; set; }
        public DateTime Modified { get; set; }
        public LoadTransferType LoadTransferType { get; set; }
        public string AuthorName { get; set; }
        public bool Activity { get; set; }
        public bool Priority { get; set; }
        public bool Imported { get; set; }
        public bool IsParametric { get; set; }
        public MachineLearningStatus MachineLearningStatus { get; set; }
        public string MachineLearningAvailableVersions { get; set; }
        public Guid OriginId { get; set; }
    }
}
