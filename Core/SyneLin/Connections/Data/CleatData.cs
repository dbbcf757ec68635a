namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's Cleat operation.
  /// </summary>
  public class CleatData : PlateDataBase, IBoltableData
  {
    /// <summary>The settings text a template's user gives the cleat.</summary>
    public string ADDITIONAL_SETTINGS { get; set; }
    public FasteningData Fastening { get; set; }
  }
}
