namespace SyneLin.MprlModel.Material.Steel
{
  /// <summary>
  /// A structural steel by the RUS code (Pa).
  /// </summary>
  public class MprlMaterialSteelRUS : MprlMaterialBase, IMprlMaterialSteelRUS
  {
    public MprlMaterialSteelRUS()
    {
      MaterialType = MaterialType.Steel;
      CountryCode = CI.CountryCode.RUS;
    }

    public double Run { get; set; }
    public double Ryn { get; set; }
    public double GammaM { get; set; }
    public double GammaOVfu { get; set; }
    public double GammaOVfy { get; set; }
    public string MaterialStrengthList { get; set; }
  }
}
