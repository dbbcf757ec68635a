using CI.Geometry3D;
using CI.StructModel.Libraries.CrossSection;

namespace CI.StructModel.Structure
{
  public class SpanElement : ISpanElement
  {
    public SpanElement(string name)
    {
      Name = name;
    }

    public SpanElement(ISpan span)
    {
      Span = span;
      Name = span?.Name;
    }

    public string Name { get; set; }

    public ISpan Span { get; }

    public ISegment3D Segment { get; set; }

    public ICrossSection CrossSection { get; set; }

    public ICrossSection CrossSectionEnd { get; set; }

    public double EccentricityBeginX { get; set; }

    public double EccentricityBeginY { get; set; }

    public double EccentricityBeginZ { get; set; }

    public double EccentricityEndX { get; set; }

    public double EccentricityEndY { get; set; }

    public double EccentricityEndZ { get; set; }

    /// <summary>The rotation of the cross-section about the element's axis (radians).</summary>
    public double RotationRx { get; set; }
  }
}
