using SyneLin.MprlModel.Material;

namespace SyneLin.MprlModel.Mat.Concrete
{
  /// <summary>
  /// A concrete by the CHN code (Pa).
  /// </summary>
  public class MprlMaterialConcreteCHN : MprlMaterialConcrete, IMprlMaterialConcreteCHN
  {
    public MprlMaterialConcreteCHN()
    {
      MaterialType = MaterialType.Concrete;
      CountryCode = CI.CountryCode.CHN;
    }

    public double Fc { get; set; }
    public double Ft { get; set; }
  }
}
