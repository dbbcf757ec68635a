namespace PrideZa.Diagnostics
{
  /// <summary>Reports what happens to a project's items.</summary>
  public interface IProjItemTelemetryReporter
  {
    /// <summary>The item was imported from the application.</summary>
    void Import(string itemId, ProjectType projectType, string designCode, string appName);

    /// <summary>The item was calculated, with the status its checks give.</summary>
    void Calculation(string itemId, CalculationStatus status);
  }
}
