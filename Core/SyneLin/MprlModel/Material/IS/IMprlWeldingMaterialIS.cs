namespace SyneLin.MprlModel.Material.IS
{
  /// <summary>
  /// A weld material by the IS code (Pa).
  /// </summary>
  public interface IMprlWeldingMaterialIS : IMprlWeldingMaterial
  {
  }
}
