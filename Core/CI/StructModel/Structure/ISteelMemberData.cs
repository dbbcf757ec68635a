using CI.DataModel;
using CI.Geometry3D;

namespace CI.StructModel.Structure
{
  /// <summary>
  /// The check data of a steel member: where its check field begins and ends.
  /// </summary>
  public interface ISteelMemberData : IModelItem
  {
    IPointOnLine CheckFieldBegin { get; }

    IPointOnLine CheckFieldEnd { get; }
  }
}
