using System;

namespace CI.MPRL.MprlModel_v2.GeneralAnchor
{
  /// <summary>
  /// An anchor grade of a manufacturer's anchor catalogue (Pa, kg/m3).
  /// </summary>
  public record AnchorGradeModel(Guid Id, string Name, double FUb, double FYb, double E, double G, double Poisson, double UnitMass, double Elongation, string Description, Guid TableId);
}
