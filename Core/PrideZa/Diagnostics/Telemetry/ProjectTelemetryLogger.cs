namespace PrideZa.Diagnostics
{
  /// <summary>
  /// Logs telemetry events to the logger it is given; with none, to nothing.
  /// </summary>
  public class ProjectTelemetryLogger : IProjectTelemetryLogger
  {
    private readonly IIdeaLogger logger;

    public ProjectTelemetryLogger(IIdeaLogger logger)
    {
      this.logger = logger;
    }

    public void Log(string message)
    {
      logger?.LogDebug(message);
    }
  }
}
