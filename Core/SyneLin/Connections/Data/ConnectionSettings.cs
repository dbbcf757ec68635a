
namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A connection's settings kept with its data.
  /// </summary>
  public class ConnectionSettings
  {
    public string Code { get; set; }
  }
}
