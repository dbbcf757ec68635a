namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The parameters of a member's stub operation.
  /// </summary>
  public interface IBeamSegmentStubParam
  {
  }
}
