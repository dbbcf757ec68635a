using System;
using PrideZa.Diagnostics;

namespace Licensing
{
    /// <summary>
    /// Call proxy: IIdeaLogger.LogWarning with the exception (and the attachment callback) as its values.
    /// </summary>
    internal static class SingletonHolder057
    {
        internal static void Call(IIdeaLogger logger, string message, Exception exception, Action<IIdeaAttachmentAppender> appendAttachments) => logger.LogWarning(message, exception, appendAttachments);
    }
}
