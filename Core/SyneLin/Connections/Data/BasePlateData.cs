namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's BasePlate operation.
  /// </summary>
  public class BasePlateData : PlateDataBase
  {
    /// <summary>Where the base plate's shear iron section is taken from (a section's name, or the default tag).</summary>
    public string ImportFrom { get; set; }
  }
}
