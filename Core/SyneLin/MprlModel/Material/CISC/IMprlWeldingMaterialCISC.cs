namespace SyneLin.MprlModel.Material.CISC
{
  /// <summary>
  /// A weld material by the CISC code (Pa).
  /// </summary>
  public interface IMprlWeldingMaterialCISC : IMprlWeldingMaterial
  {
  }
}
