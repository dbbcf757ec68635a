namespace PrideZa.Diagnostics
{
  /// <summary>The kind of project item a telemetry event is about.</summary>
  public enum ProjectType
  {
    CONNECTION
  }
}
