using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A weld's geometry: the weld's line on the face of the part welded to (CenterLine, under the
  /// names BeamEdge, WeldGeometryPolyLine, CurveCenter and BorderPolyLine) and the welded edge of
  /// the other part (CentralPlane, under the names PlateEdge, OutlineGeometry, Points and PolyLine).
  /// </summary>
  public class WeldGeometry
  {
    public IPolyLine3D CenterLine { get; set; } = new PolyLine3D();

    public IPolyLine3D CentralPlane { get; set; } = new PolyLine3D();

    public IPolyLine3D BeamEdge { get => CenterLine; set => CenterLine = value; }

    public IPolyLine3D WeldGeometryPolyLine { get => CenterLine; set => CenterLine = value; }

    public IPolyLine3D CurveCenter { get => CenterLine; set => CenterLine = value; }

    public IPolyLine3D BorderPolyLine { get => CenterLine; set => CenterLine = value; }

    public IPolyLine3D PlateEdge { get => CentralPlane; set => CentralPlane = value; }

    public IPolyLine3D OutlineGeometry { get => CentralPlane; set => CentralPlane = value; }

    public IPolyLine3D Points { get => CentralPlane; set => CentralPlane = value; }

    public IPolyLine3D PolyLine { get => CentralPlane; set => CentralPlane = value; }

    /// <summary>The geometry with its two lines exchanged (the weld seen from the other part).</summary>
    /// <summary>The weld's line on its first part (its centre line).</summary>
    public IPolyLine3D Line1 { get => CenterLine; set => CenterLine = value; }

    /// <summary>The weld's line on its second part (its central plane's line).</summary>
    public IPolyLine3D Line2 { get => CentralPlane; set => CentralPlane = value; }

    /// <summary>The edge of the plate the weld runs along (none for a weld on a member's profile).</summary>
    public ISegment3D RelatedPltEdge { get; set; }

    public WeldGeometry CreateFlippedWeldGeometry() => new WeldGeometry { CenterLine = CentralPlane, CentralPlane = CenterLine };
  }
}
