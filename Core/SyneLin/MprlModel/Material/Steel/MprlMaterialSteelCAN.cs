namespace SyneLin.MprlModel.Material.Steel
{
  /// <summary>
  /// A structural steel by the CAN code (Pa).
  /// </summary>
  public class MprlMaterialSteelCAN : MprlMaterialBase, IMprlMaterialSteelCAN
  {
    public MprlMaterialSteelCAN()
    {
      MaterialType = MaterialType.Steel;
      CountryCode = CI.CountryCode.CAN;
    }

    public double fu { get; set; }
    public double fy { get; set; }
    public double Ry { get; set; }
    public double Rt { get; set; }
  }
}
