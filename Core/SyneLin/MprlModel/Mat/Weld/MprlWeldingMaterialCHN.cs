using SyneLin.MprlModel.Material.CHN;

namespace SyneLin.MprlModel.Mat.Weld
{
  /// <summary>
  /// A weld material by the CHN code (Pa).
  /// </summary>
  public class MprlWeldingMaterialCHN : MprlWeldingMaterial, IMprlWeldingMaterialCHN
  {
    public MprlWeldingMaterialCHN()
    {
      CountryCode = CI.CountryCode.cnGB;
    }

    public double Ffw { get; set; }
    public WeldLoadTypeCHN Loading { get; set; }
  }
}
