using System;

namespace CI.MPRL.MprlModel_v2.GeneralAnchor
{
  /// <summary>
  /// An anchor of a manufacturer's anchor catalogue (m, m2), with the ids of its grades and tables.
  /// </summary>
  public record AnchorModel(Guid Id, Guid EpoxyGradeId, Guid AnchorGradeId, string Name, double Diameter, double BoreHole, NutModel Nut, WasherModel WasherAtHead, double Area, double TensileArea, BehaviorInTensionModel BehaviorInTension, BehaviorInShearModel BehaviorInShear, bool CrackedConcrete, string Description, Guid TableId, Guid AnchorGradeTableId);
}
