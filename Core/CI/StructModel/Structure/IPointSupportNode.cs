using CI.DataModel;
using CI.Geometry3D;

namespace CI.StructModel.Structure
{
  /// <summary>
  /// A support in one point of the geometry.
  /// </summary>
  public interface IPointSupportNode : ISupportGeneral, IModelItem
  {
    IPoint3D GeoPoint { get; set; }

    double EccentricityX { get; set; }

    double EccentricityY { get; set; }

    double EccentricityZ { get; set; }

    /// <summary>
    /// The support's own system: at its point, along the global axes.
    /// </summary>
    Matrix44 GetCoordinateSystemMatrix();
  }
}
