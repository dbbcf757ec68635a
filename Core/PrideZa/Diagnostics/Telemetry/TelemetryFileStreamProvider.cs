using System.IO;

namespace PrideZa.Diagnostics
{
  /// <summary>
  /// Opens the telemetry file of a project for appending.
  /// </summary>
  public class TelemetryFileStreamProvider
  {
    public TelemetryFileStreamProvider(string fileName)
    {
      FileName = fileName;
    }

    public string FileName { get; }

    public Stream OpenAppend() => new FileStream(FileName, FileMode.Append, FileAccess.Write, FileShare.Read);
  }
}
