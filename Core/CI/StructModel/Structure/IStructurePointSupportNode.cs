namespace CI.StructModel.Structure
{
  /// <summary>
  /// A point support of the structure that a connection's member ends at (the support of a member's
  /// reference node in the connection's analysis).
  /// </summary>
  public interface IStructurePointSupportNode : IPointSupportNode
  {
  }
}
