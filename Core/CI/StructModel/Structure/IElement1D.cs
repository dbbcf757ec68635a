using CI.DataModel;
using CI.Geometry3D;
using CI.StructModel.Libraries.CrossSection;

namespace CI.StructModel.Structure
{
  /// <summary>
  /// One straight piece of a member, with its cross-sections at both ends.
  /// </summary>
  public interface IElement1D : IModelItem
  {
    ISegment3D LineSegment { get; set; }

    ICrossSection CrossSectionBegin { get; set; }

    ICrossSection CrossSectionEnd { get; set; }

    /// <summary>The offsets of the element's ends from its line, in its local axes (m).</summary>
    double EccentricityBeginX { get; set; }

    double EccentricityBeginY { get; set; }

    double EccentricityBeginZ { get; set; }

    double EccentricityEndX { get; set; }

    double EccentricityEndY { get; set; }

    double EccentricityEndZ { get; set; }

    /// <summary>The rotation of the cross-section about the element's axis (radians).</summary>
    double RotationRx { get; set; }
  }
}
