using CI.StructModel.Libraries.Material.American;

namespace SyneLin.MprlModel.SteelStrands
{
  /// <summary>
  /// A user's relaxation of a prestressing steel by ACI 318: its class and the loss after 1000 hours.
  /// </summary>
  public class MprlRelaxationUserACI
  {
    public RelaxationClassTypeACI RelaxationClass { get; set; }
    public double Ro1000 { get; set; }
  }
}
