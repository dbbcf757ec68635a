using CI.DataModel;
using CI.Geometry3D;

namespace CI.StructModel.Structure
{
  /// <summary>
  /// A lateral restraint of a member at a point, once or repeated.
  /// </summary>
  public interface ILTBRestraintPoint : IModelItem
  {
    IPointOnLine Point { get; }

    LTBRestraintOrientation RestraintOrientation { get; }

    LTBRestraintType RestraintType { get; }

    double RestraintLength { get; }

    bool IsRepeated { get; }

    int RepeatN { get; }

    bool IsDistributed { get; }

    double Distance { get; }
  }
}
