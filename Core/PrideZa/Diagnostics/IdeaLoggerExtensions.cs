using System;

namespace PrideZa.Diagnostics
{
  /// <summary>
  /// Logging an error with no exception, the message's placeholders filled by the values that follow it.
  /// </summary>
  public static class IdeaLoggerExtensions
  {
    public static void LogError(this IIdeaLogger logger, string message, params object[] propertyValues)
    {
      logger.LogError(message, (Exception)null, propertyValues);
    }
  }
}
