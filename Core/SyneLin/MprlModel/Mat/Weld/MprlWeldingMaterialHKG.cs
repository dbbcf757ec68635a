using SyneLin.MprlModel.Material.HKG;

namespace SyneLin.MprlModel.Mat.Weld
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
