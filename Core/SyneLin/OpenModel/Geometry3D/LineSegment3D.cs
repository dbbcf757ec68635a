namespace SyneLin.OpenModel.Geometry3D
{
  /// <summary>
  /// A straight segment of the open model between two of its points, with the local axes of what lies on it.
  /// </summary>
  public class LineSegment3D : OpenElementId
  {
    public int Id { get; set; }

    public ReferenceElement StartPoint { get; set; }

    public ReferenceElement EndPoint { get; set; }

    public CoordSystemByVector LocalCoordinateSystem { get; set; }
  }
}
