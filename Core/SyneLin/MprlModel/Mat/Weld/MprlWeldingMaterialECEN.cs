using SyneLin.MprlModel.Material.ECEN;

namespace SyneLin.MprlModel.Mat.Weld
{
  /// <summary>
  /// A weld material by the ECEN code (Pa).
  /// </summary>
  public class MprlWeldingMaterialECEN : MprlWeldingMaterial, IMprlWeldingMaterialECEN
  {
    public MprlWeldingMaterialECEN()
    {
      CountryCode = CI.CountryCode.ECEN;
    }

    public bool UseBetaWMod { get; set; }
    public double BetaW { get; set; }
    public double BetaWMod { get; set; }
  }
}
