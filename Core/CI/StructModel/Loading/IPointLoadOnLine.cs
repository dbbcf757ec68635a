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

    double Mx { get; set; }

    double My { get; set; }

    double Mz { get; set; }

    /// <summary>The load's eccentricity across the line (local y).</summary>
    double Ey { get; set; }

    /// <summary>The load's eccentricity across the line (local z).</summary>
    double Ez { get; set; }

    LoadDirection Direction { get; set; }
  }
}
