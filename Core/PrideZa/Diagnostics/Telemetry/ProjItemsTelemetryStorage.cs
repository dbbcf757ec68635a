using System.IO;

namespace PrideZa.Diagnostics
{
  /// <summary>
  /// Writes each event of a project's items as one tab-separated line of the project's telemetry
  /// file: item, kind, event, design code, application.
  /// </summary>
  public class ProjItemsTelemetryStorage : IProjItemsTelemetryStorage
  {
    public const string TelemetryFileName = "ProjItemsTelemetry.txt";

    private readonly TelemetryFileStreamProvider provider;

    public ProjItemsTelemetryStorage(TelemetryFileStreamProvider provider)
    {
      this.provider = provider;
    }

    public void Add(string itemId, ProjectType projectType, string eventName, string designCode, string appName)
    {
      using (var writer = new StreamWriter(provider.OpenAppend()))
      {
        writer.WriteLine(string.Join("\t", itemId, projectType, eventName, designCode, appName));
      }
    }
  }
}
