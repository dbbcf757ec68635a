namespace SyneLin.MprlModel.Material.Steel
{
  /// <summary>
  /// A structural steel by the HKG code (Pa).
  /// </summary>
  public class MprlMaterialSteelHKG : MprlMaterialBase, IMprlMaterialSteelHKG
  {
    public MprlMaterialSteelHKG()
    {
      MaterialType = MaterialType.Steel;
      CountryCode = CI.CountryCode.HKG;
    }

    public double Us { get; set; }
    public double Ys { get; set; }
    public double GammaOVfu { get; set; }
    public double GammaOVfy { get; set; }
    public string MaterialStrengthList { get; set; }
  }
}
