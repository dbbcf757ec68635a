using SyneLin.MprlModel.Mat.Weld;

namespace SyneLin.MprlModel.Material.AISC
{
  /// <summary>
  /// A weld material by the AISC code (Pa).
  /// </summary>
  public class MprlWeldingMaterialAISC : MprlWeldingMaterial, IMprlWeldingMaterialAISC
  {
    public MprlWeldingMaterialAISC()
    {
      CountryCode = CI.CountryCode.usAISC;
    }

  }
}
