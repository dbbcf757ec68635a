using SyneLin.MprlModel.Material;

namespace SyneLin.MprlModel.Mat.Concrete
{
  /// <summary>
  /// A concrete by the RUS code (Pa).
  /// </summary>
  public class MprlMaterialConcreteRUS : MprlMaterialConcrete, IMprlMaterialConcreteRUS
  {
    public MprlMaterialConcreteRUS()
    {
      MaterialType = MaterialType.Concrete;
      CountryCode = CI.CountryCode.RUS;
    }

    public double Fck { get; set; }
  }
}
