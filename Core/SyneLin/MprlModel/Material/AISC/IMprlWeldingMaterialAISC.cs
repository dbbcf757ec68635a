namespace SyneLin.MprlModel.Material.AISC
{
  /// <summary>
  /// A weld material by the AISC code (Pa).
  /// </summary>
  public interface IMprlWeldingMaterialAISC : IMprlWeldingMaterial
  {
  }
}
