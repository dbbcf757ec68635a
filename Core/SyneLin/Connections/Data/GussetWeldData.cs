namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A gusset's weld as its data holds it: its kind and size (m).
  /// </summary>
  public class GussetWeldData
  {
    public WeldTypeCode WeldTypeCode { get; set; }

    public double Size { get; set; }

    public void SetWeldTypeCode(WeldTypeCode value) => WeldTypeCode = value;

    public void SetSize(double value) => Size = value;

    public double GetSize() => Size;
  }
}
