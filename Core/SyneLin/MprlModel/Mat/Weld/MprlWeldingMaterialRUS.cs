using SyneLin.MprlModel.Material.RUS;

namespace SyneLin.MprlModel.Mat.Weld
{
  /// <summary>
  /// A weld material by the RUS code (Pa).
  /// </summary>
  public class MprlWeldingMaterialRUS : MprlWeldingMaterial, IMprlWeldingMaterialRUS
  {
    public MprlWeldingMaterialRUS()
    {
      CountryCode = CI.CountryCode.ruSNIP;
    }

    public bool FlatPosition { get; set; }
    public WeldingTypeSNIP WeldingType { get; set; }
  }
}
