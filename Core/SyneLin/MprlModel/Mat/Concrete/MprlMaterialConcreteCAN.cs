using SyneLin.MprlModel.Material;

namespace SyneLin.MprlModel.Mat.Concrete
{
  /// <summary>
  /// A concrete by the CAN code (Pa).
  /// </summary>
  public class MprlMaterialConcreteCAN : MprlMaterialConcrete, IMprlMaterialConcreteCAN
  {
    public MprlMaterialConcreteCAN()
    {
      MaterialType = MaterialType.Concrete;
      CountryCode = CI.CountryCode.CAN;
    }

    public double Fc { get; set; }
  }
}
