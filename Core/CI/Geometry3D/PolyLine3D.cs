using System.Collections.Generic;
using CI.DataModel;

namespace CI.Geometry3D
{
  public class PolyLine3D : ModelItem, IPolyLine3D
  {
    public PolyLine3D()
    {
    }

    public PolyLine3D(IEnumerable<ISegment3D> segments)
    {
      foreach (ISegment3D segment in segments)
      {
        Segments.Add(segment);
      }
    }

    public IList<ISegment3D> Segments { get; } = new List<ISegment3D>();

    public void Add(ISegment3D segment)
    {
      Segments.Add(segment);
    }

    public double GetLength()
    {
      return GeomOperation.GetLength(this);
    }
  }
}
