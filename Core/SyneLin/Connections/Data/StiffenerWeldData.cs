namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A stiffener's weld as its data holds it: its kind, throat thickness (m) and the material of the parts it joins.
  /// </summary>
  public class StiffenerWeldData
  {
    public WeldTypeCode WeldType { get; set; } = WeldTypeCode.DoubleFillet;

    public double Thickness { get; set; }

    public string PartsMaterialType { get; set; }
  }
}
