using SyneLin.MprlModel.Material;

namespace SyneLin.MprlModel.Mat.Concrete
{
  /// <summary>
  /// A concrete by the ACI code (Pa).
  /// </summary>
  public class MprlMaterialConcreteACI : MprlMaterialConcrete, IMprlMatConcreteACI
  {
    public MprlMaterialConcreteACI()
    {
      MaterialType = MaterialType.Concrete;
      CountryCode = CI.CountryCode.ACI;
    }

    public double Fc { get; set; }
    public double Eps_0 { get; set; }
  }
}
