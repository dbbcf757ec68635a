using CI.StructModel.Libraries.Material.ECEN;

namespace SyneLin.MprlModel.SteelStrands
{
  /// <summary>
  /// A user's relaxation of a prestressing steel by EN 1992-1-1: its class and the loss after 1000 hours.
  /// </summary>
  public class MprlRelaxationUserECEN
  {
    public RelaxationClassType RelaxationClass { get; set; }
    public double Ro1000 { get; set; }
  }
}
