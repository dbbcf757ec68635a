using SyneLin.MprlModel.Material.IS;

namespace SyneLin.MprlModel.Mat.Weld
{
  /// <summary>
  /// A weld material by the IS code (Pa).
  /// </summary>
  public class MprlWeldingMaterialIS : MprlWeldingMaterial, IMprlWeldingMaterialIS
  {
    public MprlWeldingMaterialIS()
    {
      CountryCode = CI.CountryCode.inIS;
    }

  }
}
