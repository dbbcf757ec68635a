using SyneLin.MprlModel.Mat.Weld;

namespace SyneLin.MprlModel.Material.AS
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
