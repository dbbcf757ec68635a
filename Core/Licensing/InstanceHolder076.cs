using System;
using PrideZa.Diagnostics;

namespace Licensing
{
    /// <summary>
    /// Call proxy: IIdeaLogger.LogError with property values.
    /// </summary>
    internal static class InstanceHolder076
    {
        internal static void cf0c90812bdad721b6a40083ca8b3499d(IIdeaLogger logger, string message, Exception exception, object[] propertyValues) => logger.LogError(message, exception, propertyValues);
    }
}
