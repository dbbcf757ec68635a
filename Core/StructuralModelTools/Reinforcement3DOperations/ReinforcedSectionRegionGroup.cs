namespace StructuralModelTools.Reinforcement3DOperations
{
  /// <summary>
  /// A group of the reinforced regions of a member's sections, which the region keys tell apart by
  /// reference (nothing reads its contents).
  /// </summary>
  public class ReinforcedSectionRegionGroup
  {
  }
}
