using CI.DataModel;
using CI.Geometry3D;
using CI.StructModel.Libraries.CrossSection;

namespace CI.StructModel.Structure
{
  public class Element1D : ModelItem, IElement1D
  {
    public ISegment3D LineSegment { get; set; }

    public ICrossSection CrossSectionBegin { get; set; }

    public ICrossSection CrossSectionEnd { get; set; }

    public double EccentricityBeginX { get; set; }

    public double EccentricityBeginY { get; set; }

    public double EccentricityBeginZ { get; set; }

    public double EccentricityEndX { get; set; }

    public double EccentricityEndY { get; set; }

    public double EccentricityEndZ { get; set; }

    public double RotationRx { get; set; }
  }
}
