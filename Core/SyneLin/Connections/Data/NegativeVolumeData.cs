namespace SyneLin.Connections.Data
{
  /// <summary>The shape of a negative volume: an added member's or a general plate's.</summary>
  public enum NvolType
  {
    Member,
    GeneralPlate,
  }

  /// <summary>
  /// The stored data of the connection library's NegativeVolume operation: its shape's type, and the
  /// data of the member or plate whose volume is cut out.
  /// </summary>
  public class NegativeVolumeData : ConnectionCmdData
  {
    public PlateDataBase PlateData { get; set; }

    public NvolType NvolType { get; set; }

    public AddedMemberData AddedMemberData { get; set; } = new AddedMemberData();

    public GeneralPlateData GeneralPlateData { get; set; } = new GeneralPlateData();
  }
}
