using SyneLin.MprlModel.Material.AS;

namespace SyneLin.MprlModel.Mat.Weld
{
  /// <summary>
  /// A weld material by the AS code (Pa).
  /// </summary>
  public class MprlWeldingMaterialAS : MprlWeldingMaterial, IMprlWeldingMaterialAS
  {
    public MprlWeldingMaterialAS()
    {
      CountryCode = CI.CountryCode.auAS;
    }

  }
}
