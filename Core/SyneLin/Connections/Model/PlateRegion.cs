using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A plate's outline region as the connection code reads it: its contour (the outline) and the
  /// edges along which it is welded.
  /// </summary>
  public class PlateRegion : Region3D
  {
    public PlateRegion()
    {
      Outline = new PolyLine3D();
    }

    /// <summary>The region of the source's outline and openings.</summary>
    public PlateRegion(IRegion3D source)
    {
      Outline = source?.Outline ?? new PolyLine3D();
      if (source != null)
      {
        foreach (var opening in source.Openings)
        {
          Openings.Add(opening);
        }
        CoordinateSystem = (source as Region3D)?.CoordinateSystem;
      }
    }

    public IPolyLine3D ContourOutline => Outline;

    /// <summary>The edges along which the plate is welded to the parts it meets.</summary>
    public PolyLine3D WeldedEdges { get; set; }

    /// <summary>Where the point lies against the outline: on an edge (SegmentCrossed), Inside or Outside.</summary>
    public IntersectionResults GetPointPosition(IPoint3D point, double tolerance) => GeomOperation.GetPointPosition(Outline, point, tolerance);
  }
}
