namespace SyneLin.MprlModel.Material.Steel
{
  /// <summary>
  /// A structural steel by the ECEN code (Pa).
  /// </summary>
  public class MprlMaterialSteelECEN : MprlMaterialBase, IMprlMaterialSteelECEN
  {
    public MprlMaterialSteelECEN()
    {
      MaterialType = MaterialType.Steel;
      CountryCode = CI.CountryCode.ECEN;
    }

    public double fu { get; set; }
    public double fy { get; set; }
    public double fu40 { get; set; }
    public double fy40 { get; set; }
    public double GammaOVfu { get; set; }
    public double GammaOVfy { get; set; }
    public string MaterialStrengthList { get; set; }
  }
}
