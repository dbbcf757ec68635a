namespace PrideZa.Diagnostics
{
  /// <summary>
  /// Records each report in the project's telemetry storage and logs it.
  /// </summary>
  public class ProjItemTelemetryReporter : IProjItemTelemetryReporter
  {
    private readonly IProjItemsTelemetryStorage storage;
    private readonly IProjectTelemetryLogger logger;

    public ProjItemTelemetryReporter(IProjItemsTelemetryStorage storage, IProjectTelemetryLogger logger)
    {
      this.storage = storage;
      this.logger = logger;
    }

    public void Import(string itemId, ProjectType projectType, string designCode, string appName)
    {
      storage.Add(itemId, projectType, nameof(Import), designCode, appName);
      logger.Log($"{nameof(Import)} {projectType} {itemId} {designCode} from {appName}");
    }
  }
}
