using System;
using PrideZa.Diagnostics;

namespace Licensing
{
    /// <summary>
    /// Call proxy: IIdeaLogger.LogError.
    /// </summary>
    internal static class InstanceHolder1023
    {
        internal static void cf0c90812bdad721b6a40083ca8b3499d(IIdeaLogger logger, string message, Exception exception) => logger.LogError(message, exception);
    }
}
