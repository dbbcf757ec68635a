using System;

namespace PrideZa.ConDesignProposer.Common.Exceptions
{
    public enum PublishFailReason
    {
        Publish,
        Sync
    }

    /// <summary>
    /// Thrown when design Package is not valid / fit to db schema etc on upload in PublishAsync()
    /// </summary>
    public class PublishException : Exception
    {
        public PublishFailReason PublishFailReason { get; }

        /// <summary>
        /// The message comes last and may be null, in which case the base Exception supplies a
        /// default message.
        /// </summary>
        public PublishException(PublishFailReason publishFailReason, Exception innerException, string invalidityReasonMessage = null)
            : base(invalidityReasonMessage, innerException)
        {
            PublishFailReason = publishFailReason;
        }
    }
}
