namespace SyneLin.MprlModel.Material.HKG
{
  /// <summary>
  /// A weld material by the HKG code (Pa).
  /// </summary>
  public interface IMprlWeldingMaterialHKG : IMprlWeldingMaterial
  {
    bool EcenElectrode { get; set; }
  }
}
