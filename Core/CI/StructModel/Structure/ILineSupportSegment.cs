using CI.DataModel;

namespace CI.StructModel.Structure
{
  /// <summary>
  /// A support along a segment of a line.
  /// </summary>
  public interface ILineSupportSegment : IModelItem
  {
  }
}
