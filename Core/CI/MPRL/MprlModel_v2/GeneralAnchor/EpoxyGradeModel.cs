using System;

namespace CI.MPRL.MprlModel_v2.GeneralAnchor
{
  /// <summary>
  /// An epoxy grade of a manufacturer's anchor catalogue.
  /// </summary>
  public record EpoxyGradeModel(Guid Id, string Name, string Description, Guid TableId);
}
