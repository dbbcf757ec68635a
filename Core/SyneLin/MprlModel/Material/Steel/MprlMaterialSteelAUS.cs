namespace SyneLin.MprlModel.Material.Steel
{
  /// <summary>
  /// A structural steel by the AUS code (Pa).
  /// </summary>
  public class MprlMaterialSteelAUS : MprlMaterialBase, IMprlMaterialSteelAUS
  {
    public MprlMaterialSteelAUS()
    {
      MaterialType = MaterialType.Steel;
      CountryCode = CI.CountryCode.AUS;
    }

    public double fu { get; set; }
    public double fy { get; set; }
    public double PhiOMFy { get; set; }
    public double PhiOMFu { get; set; }
    public string MaterialStrengthList { get; set; }
  }
}
