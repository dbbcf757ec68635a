using System.Collections.Generic;
using CI.DataModel;
using CI.Geometry3D;
using CI.StructModel.Libraries.CrossSection;

namespace CI.StructModel.Structure
{
  public class Member1D : ModelItem, IMember1D, IMemberTapered
  {
    public IList<IElement1D> Elements1D { get; set; } = new List<IElement1D>();

    public IPolyLine3D Geometry { get; set; }

    public ICrossSection CrossSection { get; set; }

    public Alignment Alignment { get; set; }

    public bool IsTapered { get; set; }

    public IList<ISpan> TaperedSpans { get; } = new List<ISpan>();

    public IMatrix44 GetLcsOnPosition(double relativePosition)
    {
      return GeomOperation.GetLCSMatrix(Geometry, relativePosition);
    }

    public IHingeElement1D HingeBegin { get; set; }

    public IHingeElement1D HingeEnd { get; set; }

    public void SetItemName(string name)
    {
      Name = name;
    }

    public void Recomputation(IGeomItemFactory3D factory)
    {
      IPolyLine3D polyline = factory.CreatePolyline();
      foreach (IElement1D element in Elements1D)
      {
        polyline.Add(element.LineSegment);
      }
      Geometry = polyline;
    }

    public void FullCorrection1D(IGeomItemFactory3D factory)
    {
      // Each element starts at the point where the one before it ends, so the geometry has no gap.
      for (int i = 1; i < Elements1D.Count; i++)
      {
        Elements1D[i].LineSegment.StartPoint = Elements1D[i - 1].LineSegment.EndPoint;
      }
      Recomputation(factory);
    }
  }
}
