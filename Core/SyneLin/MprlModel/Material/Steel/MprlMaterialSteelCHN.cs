namespace SyneLin.MprlModel.Material.Steel
{
  /// <summary>
  /// A structural steel by the CHN code (Pa).
  /// </summary>
  public class MprlMaterialSteelCHN : MprlMaterialBase, IMprlMaterialSteelCHN
  {
    public MprlMaterialSteelCHN()
    {
      MaterialType = MaterialType.Steel;
      CountryCode = CI.CountryCode.CHN;
    }

    public double fu { get; set; }
    public double fy { get; set; }
    public double f { get; set; }
    public double PhiOMFy { get; set; }
    public double PhiOMFu { get; set; }
    public string MaterialStrengthList { get; set; }
  }
}
