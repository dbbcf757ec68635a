namespace CI.StructModel.Structure
{
  /// <summary>
  /// A span of a tapered member: a part of it between two positions, with a cross-section at each end.
  /// </summary>
  public interface ISpan
  {
  }
}
