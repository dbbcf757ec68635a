namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's AddedMember operation: the member's cross-section
  /// ("#id" of the connection's sections), its origin, length and rotations about its axes.
  /// </summary>
  public class AddedMemberData : ConnectionCmdData
  {
    /// <summary>The settings text a template's user gives the added member.</summary>
    public string ADDITIONAL_SETTINGS { get; set; }

    public string CrossSectionType { get; set; }

    public LcsOrigin Origin { get; set; } = new LcsOrigin();

    public double Length { get; set; }

    public double RotationX { get; set; }

    public double RotationY { get; set; }

    public double RotationZ { get; set; }
  }
}
