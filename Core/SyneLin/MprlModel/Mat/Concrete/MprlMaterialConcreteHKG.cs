using SyneLin.MprlModel.Material;

namespace SyneLin.MprlModel.Mat.Concrete
{
  /// <summary>
  /// A concrete by the HKG code (Pa).
  /// </summary>
  public class MprlMaterialConcreteHKG : MprlMaterialConcrete, IMprlMaterialConcreteHKG
  {
    public MprlMaterialConcreteHKG()
    {
      MaterialType = MaterialType.Concrete;
      CountryCode = CI.CountryCode.HKG;
    }

    public double Fcu { get; set; }
    public double Epscu2 { get; set; }
  }
}
