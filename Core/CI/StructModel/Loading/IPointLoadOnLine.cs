using CI.DataModel;
using CI.Geometry3D;

namespace CI.StructModel.Loading
{
  /// <summary>
  /// A force in one point of a polyline, given by its relative position along it.
  /// </summary>
  public interface IPointLoadOnLine : IModelItem
  {
    IPolyLine3D GeometryPolyLine { get; set; }

    double RelativePosition { get; set; }

    double Fx { get; set; }

    double Fy { get; set; }

    double Fz { get; set; }
  }
}
