using SyneLin.MprlModel.Material.AISC;

namespace SyneLin.MprlModel.Mat.Weld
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
