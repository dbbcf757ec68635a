namespace SyneLin.MprlModel.Material.CHN
{
  /// <summary>
  /// A weld material by the CHN code (Pa).
  /// </summary>
  public interface IMprlWeldingMaterialCHN : IMprlWeldingMaterial
  {
    double Ffw { get; set; }
    WeldLoadTypeCHN Loading { get; set; }
  }
}
