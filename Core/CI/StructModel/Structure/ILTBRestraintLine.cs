using CI.DataModel;
using CI.Geometry3D;

namespace CI.StructModel.Structure
{
  /// <summary>
  /// A lateral restraint of a member along a part of it.
  /// </summary>
  public interface ILTBRestraintLine : IModelItem
  {
    IPointOnLine BeginPoint { get; }

    IPointOnLine EndPoint { get; }

    LTBRestraintOrientation RestraintOrientation { get; }

    LTBRestraintType RestraintType { get; }

    double RestraintLength { get; }

    double Spacing { get; }
  }
}
