using SyneLin.MprlModel.Material.CISC;

namespace SyneLin.MprlModel.Mat.Weld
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
