using CI.DataModel;
using CI.Geometry3D;

namespace CI.StructModel.Loading
{
  /// <summary>
  /// A load along part of a polyline, from a relative begin position to a relative end position,
  /// varying linearly from Bimp to Eimp.
  /// </summary>
  public interface ILoadOnLine : IModelItem
  {
    IPolyLine3D GeometryPolyLine { get; set; }

    double RelativeBeginPosition { get; set; }

    double RelativeEndPosition { get; set; }

    LoadImpulse Bimp { get; set; }

    LoadImpulse Eimp { get; set; }

    LoadDirection Direction { get; set; }

    Pelvilor.DataModel.LoadType Type { get; set; }
  }
}
