using SyneLin.MprlModel.Mat.Weld;

namespace SyneLin.MprlModel.Material.HKG
{
  /// <summary>
  /// A weld material by the HKG code (Pa).
  /// </summary>
  public class MprlWeldingMaterialHKG : MprlWeldingMaterial, IMprlWeldingMaterialHKG
  {
    public MprlWeldingMaterialHKG()
    {
      CountryCode = CI.CountryCode.hkBS;
    }

    public bool EcenElectrode { get; set; }
  }
}
