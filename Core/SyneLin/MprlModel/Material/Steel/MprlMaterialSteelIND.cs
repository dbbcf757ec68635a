namespace SyneLin.MprlModel.Material.Steel
{
  /// <summary>
  /// A structural steel by the IND code (Pa).
  /// </summary>
  public class MprlMaterialSteelIND : MprlMaterialBase, IMprlMaterialSteelIND
  {
    public MprlMaterialSteelIND()
    {
      MaterialType = MaterialType.Steel;
      CountryCode = CI.CountryCode.IND;
    }

    public double fu { get; set; }
    public double fy { get; set; }
    public double GammaOVfu { get; set; }
    public double GammaOVfy { get; set; }
    public string MaterialStrengthList { get; set; }
  }
}
