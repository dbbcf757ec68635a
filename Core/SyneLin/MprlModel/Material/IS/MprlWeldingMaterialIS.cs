using SyneLin.MprlModel.Mat.Weld;

namespace SyneLin.MprlModel.Material.IS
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
