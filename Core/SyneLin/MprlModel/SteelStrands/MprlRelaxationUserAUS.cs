using CI.StructModel.Libraries.Material.AUS;

namespace SyneLin.MprlModel.SteelStrands
{
  /// <summary>
  /// A user's relaxation of a prestressing steel by AS 3600: its class and the loss after 1000 hours.
  /// </summary>
  public class MprlRelaxationUserAUS
  {
    public RelaxationClassTypeAUS RelaxationClass { get; set; }
    public double Rho1000 { get; set; }
  }
}
