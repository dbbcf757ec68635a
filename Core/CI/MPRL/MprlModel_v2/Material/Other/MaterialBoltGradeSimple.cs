using SyneLin.MprlModel.Mat.BoltGrade;

namespace CI.MPRL.MprlModel_v2.Material.Other
{
  /// <summary>
  /// A bolt grade given by its values alone, as a manufacturer's anchor grade is.
  /// </summary>
  public class MaterialBoltGradeSimple : MaterialBoltGrade
  {
  }
}
