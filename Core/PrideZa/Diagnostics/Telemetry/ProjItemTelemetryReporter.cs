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

    /// <summary>A calculated item is a connection; its status stands where an import's design code does.</summary>
    public void Calculation(string itemId, CalculationStatus status)
    {
      storage.Add(itemId, ProjectType.CONNECTION, nameof(Calculation), status.ToString(), string.Empty);
      logger.Log($"{nameof(Calculation)} {ProjectType.CONNECTION} {itemId} {status}");
    }
  }
}
