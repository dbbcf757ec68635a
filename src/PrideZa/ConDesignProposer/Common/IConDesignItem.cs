/*
 * Mutable contract for one connection design item, covering its own id, the Guid of its design
 * set, ownership and authorship, timestamps, load transfer flags and machine learning state.
 */
using PrideZa.ConDesignProposer.Common.Impl;
using System;

namespace PrideZa.ConDesignProposer.Common
{
    public interface IConDesignItem
    {
        Guid ConDesignItemId { get; set; }
        Guid ConDesignSetId { get; set; }
        string DesignCode { get; set; }
        ConDesignData DesignData { get; set; }
        string Name { get; set; }
        string OwnerId { get; set; }
        Guid PictureId { get; set; }
        string Version { get; set; }
        string CompanyName { get; set; }
        DateTime Created { get; set; }
        DateTime Modified { get; set; }
        LoadTransferType LoadTransferType { get; set; }
        string AuthorName { get; set; }
        bool Activity { get; set; }
        bool Priority { get; set; }
        bool Imported { get; set; }
        bool IsParametric { get; set; }
        MachineLearningStatus MachineLearningStatus { get; set; }
        /// <summary>
        /// The versions are held as one string rather than a collection, so the code that writes it
        /// sets any list format.
        /// </summary>
        string MachineLearningAvailableVersions { get; set; }
        /// id of the original item
        Guid OriginId { get; set; }
    }
}
