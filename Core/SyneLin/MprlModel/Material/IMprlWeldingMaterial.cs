namespace SyneLin.MprlModel.Material
{
  /// <summary>
  /// A weld material: its ultimate strength (Pa).
  /// </summary>
  public interface IMprlWeldingMaterial : IMprlMaterial
  {
    double Fu { get; set; }
  }
}
