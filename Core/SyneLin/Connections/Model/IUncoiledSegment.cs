using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A flat piece of a member's wall unrolled around its section (a tube's facet): its line in the
  /// section, the plate it is and that plate's flange planes.
  /// </summary>
  public interface IUncoiledSegment
  {
    ISegment3D Segment { get; }

    IPlate Plate { get; }

    UncoiledFlange Flange { get; }
  }
}
