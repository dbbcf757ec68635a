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

    /// <summary>A copy of the source polyline: its segments with points of their own.</summary>
    public PolyLine3D(IPolyLine3D source)
      : this(Copy(source))
    {
    }

    /// <summary>An empty polyline, its room for the given number of segments.</summary>
    public PolyLine3D(int capacity)
    {
    }

    public IList<ISegment3D> Segments { get; } = new List<ISegment3D>();

    public void AddSegment(ISegment3D segment) => Segments.Add(segment);

    public void InsertSegment(int index, ISegment3D segment) => Segments.Insert(index, segment);

    public ISegment3D GetSegment(int index) => Segments[index];

    /// <summary>Closes the polyline with a straight segment from its end back to its start, when they differ.</summary>
    public void Close()
    {
      if (Segments.Count == 0)
      {
        return;
      }
      IPoint3D start = Segments[0].StartPoint;
      IPoint3D end = Segments[Segments.Count - 1].EndPoint;
      if (GeomOperation.GetLength(start, end) > 1e-10)
      {
        Segments.Add(new LineSegment3D(new Point3D(end), new Point3D(start)));
      }
    }

    private static IEnumerable<ISegment3D> Copy(IPolyLine3D source)
    {
      foreach (ISegment3D segment in source.Segments)
      {
        yield return GeomOperation.CopySegment(segment);
      }
    }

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
