namespace PrideZa.Diagnostics
{
  /// <summary>
  /// Makes the program's loggers by name.
  /// </summary>
  public static class LogManager
  {
    public static IIdeaLogger CreateIdeaLogger(string loggerName) => IdeaDiagnostics.GetLogger(loggerName);
  }
}
