namespace SyneLin.MprlModel.Material.Steel
{
  /// <summary>
  /// A structural steel by the ASTM code (Pa).
  /// </summary>
  public class MprlMaterialSteelASTM : MprlMaterialBase, IMprlMaterialSteelASTM
  {
    public MprlMaterialSteelASTM()
    {
      MaterialType = MaterialType.Steel;
      CountryCode = CI.CountryCode.ASTM;
    }

    public double fu { get; set; }
    public double fy { get; set; }
    public double Ry { get; set; }
    public double Rt { get; set; }
  }
}
