using SyneLin.MprlModel.Material;

namespace SyneLin.MprlModel.Mat.Concrete
{
  /// <summary>
  /// A concrete by the AUS code (Pa).
  /// </summary>
  public class MprlMaterialConcreteAUS : MprlMaterialConcrete, IMprlMaterialConcreteAUS
  {
    public MprlMaterialConcreteAUS()
    {
      MaterialType = MaterialType.Concrete;
      CountryCode = CI.CountryCode.AUS;
    }

    public double Fc { get; set; }
    public double Fcm { get; set; }
    public double EpsilonCp { get; set; }
  }
}
