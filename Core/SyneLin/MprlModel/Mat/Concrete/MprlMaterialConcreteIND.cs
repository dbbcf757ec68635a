using SyneLin.MprlModel.Material;

namespace SyneLin.MprlModel.Mat.Concrete
{
  /// <summary>
  /// A concrete by the IND code (Pa).
  /// </summary>
  public class MprlMaterialConcreteIND : MprlMaterialConcrete, IMprlMaterialConcreteIND
  {
    public MprlMaterialConcreteIND()
    {
      MaterialType = MaterialType.Concrete;
      CountryCode = CI.CountryCode.IND;
    }

    public double Fck { get; set; }
    public double Ecm { get; set; }
    public double Epsc2 { get; set; }
    public double Epscu2 { get; set; }
  }
}
