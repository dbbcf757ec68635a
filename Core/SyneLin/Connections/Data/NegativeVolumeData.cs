namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's NegativeVolume operation.
  /// </summary>
  public class NegativeVolumeData : ConnectionCmdData
  {
    public PlateDataBase PlateData { get; set; }
  }
}
