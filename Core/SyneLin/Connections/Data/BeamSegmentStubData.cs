namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The data of a member's stub operation.
  /// </summary>
  public class BeamSegmentStubData : ConnectionCmdData
  {
    public PlateDataBase PlateData { get; set; }
  }
}
