using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// Where two parts of a connection clash: the region and its thickness.
  /// </summary>
  public interface IClash
  {
    IRegion3D Geometry { get; }

    double Thickness { get; }
  }
}
