namespace SyneLin.MprlModel.Material.AS
{
  /// <summary>
  /// A weld material by the AS code (Pa).
  /// </summary>
  public interface IMprlWeldingMaterialAS : IMprlWeldingMaterial
  {
  }
}
