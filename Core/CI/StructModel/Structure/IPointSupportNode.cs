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
  }
}
