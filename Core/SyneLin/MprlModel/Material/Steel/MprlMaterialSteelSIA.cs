namespace SyneLin.MprlModel.Material.Steel
{
  /// <summary>
  /// A structural steel by the SIA code (Pa).
  /// </summary>
  public class MprlMaterialSteelSIA : MprlMaterialBase, IMprlMaterialSteelSIA
  {
    public MprlMaterialSteelSIA()
    {
      MaterialType = MaterialType.Steel;
      CountryCode = CI.CountryCode.SIA;
    }

    public double fu { get; set; }
    public double fy { get; set; }
    public double fu40 { get; set; }
    public double fy40 { get; set; }
  }
}
