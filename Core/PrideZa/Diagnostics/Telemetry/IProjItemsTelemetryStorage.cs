namespace PrideZa.Diagnostics
{
  /// <summary>Keeps the telemetry events of a project's items.</summary>
  public interface IProjItemsTelemetryStorage
  {
    void Add(string itemId, ProjectType projectType, string eventName, string designCode, string appName);
  }
}
