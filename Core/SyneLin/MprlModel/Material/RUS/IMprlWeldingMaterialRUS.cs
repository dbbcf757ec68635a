namespace SyneLin.MprlModel.Material.RUS
{
  /// <summary>
  /// A weld material by the RUS code (Pa).
  /// </summary>
  public interface IMprlWeldingMaterialRUS : IMprlWeldingMaterial
  {
    bool FlatPosition { get; set; }
    WeldingTypeSNIP WeldingType { get; set; }
  }
}
