using SyneLin.MprlModel.Mat.Weld;

namespace SyneLin.MprlModel.Material.CISC
{
  /// <summary>
  /// A weld material by the CISC code (Pa).
  /// </summary>
  public class MprlWeldingMaterialCISC : MprlWeldingMaterial, IMprlWeldingMaterialCISC
  {
    public MprlWeldingMaterialCISC()
    {
      CountryCode = CI.CountryCode.czCSN;
    }

  }
}
