using System.Collections.Generic;
using CI.DataModel;

namespace CI.Geometry3D
{
  /// <summary>
  /// A line made of segments that follow each other, each one starting where the one before ends.
  /// </summary>
  public interface IPolyLine3D : IModelItem
  {
    IList<ISegment3D> Segments { get; }

    void Add(ISegment3D segment);

    double GetLength();

    /// <summary>The number of segments.</summary>
    int Count => Segments.Count;

    /// <summary>The segment at the index.</summary>
    ISegment3D this[int index] => Segments[index];

    void AddSegment(ISegment3D segment) => Segments.Add(segment);

    void InsertSegment(int index, ISegment3D segment) => Segments.Insert(index, segment);

    ISegment3D GetSegment(int index) => Segments[index];
  }
}
