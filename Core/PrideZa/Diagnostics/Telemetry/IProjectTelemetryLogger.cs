namespace PrideZa.Diagnostics
{
  /// <summary>Logs the telemetry events of a project.</summary>
  public interface IProjectTelemetryLogger
  {
    void Log(string message);
  }
}
