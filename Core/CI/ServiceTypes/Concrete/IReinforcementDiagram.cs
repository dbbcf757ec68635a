using System.Windows;
using CI.Geometry2D;

namespace CI.ServiceTypes.Concrete
{
  /// <summary>
  /// A reinforcement stress-strain diagram, from compression to tension, with its yield points.
  /// </summary>
  public interface IReinforcementDiagram
  {
    IPolygon2D Diagram { get; }

    Point YieldPointTension { get; }

    Point YieldPointCompression { get; }

    Point MaxPointTension { get; }

    Point MinPointCompression { get; }

    double GetStrainValue(double stress);

    double GetStressValue(double strain);
  }
}
