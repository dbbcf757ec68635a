using CI.Geometry3D;
using CI.StructModel.Libraries.CrossSection;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A member seen whole: the plane of its web (its x-z plane) and its cross-section.
  /// </summary>
  public class BeamMember
  {
    public BeamMember(IConnectedBeam beam)
    {
      Plane = new Plane3D(beam.LCS.Origin.ToPoint3D(), beam.LCS.AxisY.ToMediaVector3D());
      CrossSection = beam.CrossSection;
    }

    public Plane3D Plane { get; }

    public ICrossSection CrossSection { get; }
  }
}
