/*
 * Holds a connection plate's kind, thickness, material, owner, local system and outline region,
 * and exposes many aliases that read or write the same few backing members (PartType, LCS,
 * Parameters, Owner, region). Setting LCS through any alias records whether a system was given,
 * and PlacePlate derives one from the outline only when none was. RemoveIrrelevantPoints edits the
 * outline's segment list in place. FinalizeComputing runs it and then gives a Region3D that has no
 * coordinate system the plate's axes. Clone and ApplyEditorRegion build a new region rather than
 * editing the current one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.Material;
using SyneLin.Connections.Data;
using WM = System.Windows.Media.Media3D;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A plate of a connection (see <see cref="IPlate"/>): a part with its kind, thickness, material,
  /// system and outline region in global coordinates.
  /// </summary>
  public class Plate : ConnectionPartBase, IPlate
  {
    /// <summary>
    /// Starts as a default matrix, but hasSystem stays false, so PlacePlate still treats the plate
    /// as having no system.
    /// </summary>
    private IMatrix44 lcs = new Matrix44();
    private IRegion3D region = new PlateRegion();
    /// <summary>
    /// Becomes true on any LCS assignment with a non-null value; PlacePlate reads it to decide
    /// whether to derive a system.
    /// </summary>
    private bool hasSystem;

    public Plate()
    {
    }

    public double Thickness { get; set; }

    public IMaterial Material { get; set; }

    public IConnectionPart Assembly => Owner;

    public ConnectionPartType PartType { get; set; }

    public int PartTypeSequenceNum { get; set; }

    public ConnectionPartType Type { get => PartType; set => PartType = value; }

    public ConnectionPartType PlateType { get => PartType; set => PartType = value; }

    public ConnectionPartType Location => PartType;

    public ConnectionPartType ConnectionPartType => PartType;

    public ConnectedPlateTypeFlag ConnectedPlateTypeFlag { get; set; }

    public WeldTypeCode WeldType { get; set; }

    public IMatrix44 LCS
    {
      get => lcs;
      set
      {
        lcs = value;
        // Every alias (CoordinateSystem, Transformation, the Plane setter, SetCoordSystem,
        // ExchLocalCoord, PlacePlate) goes through this setter, so each of them also sets the
        // flag.
        hasSystem = value != null;
      }
    }

    public IMatrix44 CoordinateSystem { get => LCS; set => LCS = value; }

    public IMatrix44 Transformation { get => LCS; set => LCS = value; }

    public IMatrix44 CoordSystem => LCS;

    public IMatrix44 PrincipalAxis => LCS;

    /// <summary>The plate's mid-plane; a system given as a plane (see <see cref="Plane3D"/>) sets the plate's system.</summary>
    public Plane3D Plane
    {
      // The plane is rebuilt from the system's origin and z axis on each read, so it always
      // follows LCS.
      get => new Plane3D(LCS.Origin.ToPoint3D(), LCS.AxisZ.ToMediaVector3D());
      set
      {
        // A SystemPlane carries a whole system, so it is copied as given, including its x axis.
        if (value is SystemPlane system)
        {
          LCS = new Matrix44(system.System);
          return;
        }
        // A plane alone keeps the plate's x direction as far as it lies in the new plane.
        Vector3D z = value.Normal.ToVector3D();
        // Removes the part of the old x axis that lies along the new normal. With a unit z, old x
        // (1,0,0) and z (0.7071,0,0.7071), the dot product is 0.7071 and x becomes (0.5,0,-0.5).
        Vector3D x = LCS.AxisX - z * (LCS.AxisX | z);
        // Near zero means the old x was parallel to the new normal, so it gives no direction in
        // the plane.
        if (x.Magnitude < 1e-9)
        {
          // Uses global X as the fallback, or global Y when the normal lies along global X, then
          // projects it into the plane the same way.
          x = GeomOperation.IsCollinear(z, new Vector3D(1, 0, 0), 1e-6) ? new Vector3D(0, 1, 0) : new Vector3D(1, 0, 0);
          x = x - z * (x | z);
        }
        // The y axis is z * x, the same product PlacePlate uses.
        LCS = new Matrix44(value.Point.ToPoint3D(), x, z * x, z);
      }
    }

    public PlateSurface Surface => new PlateSurface(this, Plane.Point, Plane.Normal);

    public PlateSurface PlateSurface => Surface;

    public PlaneOrientation PlaneOrientation => new PlaneOrientation(this);

    public IRegion3D Region
    {
      get => region;
      // A null region is replaced by an empty PlateRegion, so readers of Region and Outline get an
      // object rather than null.
      set => region = value ?? new PlateRegion();
    }

    /// <summary>Gives the plate the region as its geometry.</summary>
    public void ResetGeometry(IRegion3D newRegion) => Region = newRegion;

    /// <summary>The outline region as the plate region the callers read (its contour and welded edges).</summary>
    public PlateRegion Geometry
    {
      get
      {
        // A region of another type is wrapped once and stored back, so later reads return the same
        // PlateRegion and edits made through it stay on the plate.
        if (!(region is PlateRegion plateRegion))
        {
          plateRegion = new PlateRegion(region);
          region = plateRegion;
        }
        return plateRegion;
      }
    }

    public PlateRegion Contour => Geometry;

    public IRegion3D PrincipalRegion => Region;

    public IPolyLine3D Outline => Region.Outline;

    public object Parameter { get => Parameters; set => Parameters = value; }

    public object SourceParam { get => Parameters; set => Parameters = value; }

    public IStiffenerParam Definition { get => Parameters as IStiffenerParam; set => Parameters = value; }

    public object Generator => Parameters;

    public IConnectionPart Owner { get; set; }

    public IConnectionPart Parent => Owner;

    public IConnectionPart ParentPart => Owner;

    public IConnectionPart ParentObject => Owner;

    public IConnectedBeam Beam => Owner as IConnectedBeam;

    public IConnectedBeam ParentConnectedBeam => Owner as IConnectedBeam;

    public ICrossSection Template { get; set; }

    public ICrossSection CrossSection { get; set; }

    public int PlateOrder { get; set; }

    public IList<IWeld> Welds { get; } = new List<IWeld>();

    public PlateEditorSource PlateEditorSource { get; set; } = new PlateEditorSource();

    public string GetAssemblyNameCombinedWithShortPlateNameWithSequenceNumber()
    {
      // For owner "B1" and Name "P2" this gives "B1 P2"; with no owner, or an empty owner name, it
      // gives just Name.
      string owner = Owner?.Name;
      return string.IsNullOrEmpty(owner) ? Name : owner + " " + Name;
    }

    /// <summary>
    /// Wraps the given system in a new Matrix44 rather than storing the caller's object.
    /// </summary>
    public void ExchLocalCoord(IMatrix44 system) => LCS = new Matrix44(system);

    public void SetCoordSystem(IMatrix44 system) => LCS = new Matrix44(system);

    public void SetParameter(object parameter) => Parameters = parameter;

    /// <summary>
    /// Only the part type changes; Owner is not set here.
    /// </summary>
    public void SetParentBeam(ConnectionPartType type) => PartType = type;

    public void SetMaterial(IMaterial material) => Material = material;

    public void SetMaterialThickness(double thickness) => Thickness = thickness;

    /// <summary>
    /// The edges replace whatever Parameters held, and Parameter, SourceParam, Definition and
    /// Generator all read that same value.
    /// </summary>
    public void SetEdges(object edges) => Parameters = edges;

    public void SetStiffenerRegion(IRegion3D newRegion) => Region = newRegion;

    public PlateBorder GetBorder() => new PlateBorder(this);

    public bool IsOutline()
    {
      var segments = Region.Outline?.Segments;
      // Fewer than three segments cannot enclose an area.
      if (segments == null || segments.Count < 3)
      {
        return false;
      }
      // Closed means the last segment ends within 1e-9 of where the first one starts; a non-zero
      // area then rules out a degenerate loop.
      bool closed = GeomOperation.GetLength(segments[segments.Count - 1].EndPoint, segments[0].StartPoint) < 1e-9;
      return closed && GeomOperation.GetArea(Region.Outline) > 1e-12;
    }

    public bool RemoveIrrelevantPoints()
    {
      var segments = Region.Outline?.Segments;
      if (segments == null)
      {
        return false;
      }
      bool removed = false;
      // Runs backwards so that RemoveAt does not shift indices still to be visited. The count
      // check keeps at least one segment.
      for (int i = segments.Count - 1; i >= 0; i--)
      {
        if (segments.Count > 1 && segments[i] is ILineSegment3D && GeomOperation.GetLength(segments[i]) < 1e-9)
        {
          segments.RemoveAt(i);
          removed = true;
        }
      }
      // Stops once only three segments remain. Only neighbours i-1 and i are compared, so the last
      // and first segments are never merged.
      for (int i = segments.Count - 1; i > 0 && segments.Count > 3; i--)
      {
        ISegment3D a = segments[i - 1], b = segments[i];
        if (a is ILineSegment3D && b is ILineSegment3D
          && GeomOperation.IsCollinear(GeomOperation.GetVectorX(a), GeomOperation.GetVectorX(b), 1e-9)
          && (GeomOperation.GetVectorX(a) | GeomOperation.GetVectorX(b)) > 0)
        {
          segments[i - 1] = new LineSegment3D(a.StartPoint, b.EndPoint);
          segments.RemoveAt(i);
          removed = true;
        }
      }
      return removed;
    }

    public void PlacePlate()
    {
      if (!hasSystem)
      {
        var points = GeomOperation.GetPoints(Region.Outline);
        // With fewer than three outline points, LCS is left as it is.
        if (points.Count >= 3)
        {
          Vector3D normal = GeomOperation.GetNormal(points).Normalize;
          // The origin is at the first point and x runs along the first edge.
          Vector3D x = (points[1] - points[0]).Normalize;
          LCS = new Matrix44(new CI.Geometry3D.Point3D(points[0]), x, normal * x, normal);
        }
      }
    }

    public void FinalizeComputing()
    {
      RemoveIrrelevantPoints();
      // A coordinate system already set on the region is kept; only a missing one is filled from
      // the plate axes.
      if (Region is Region3D r && r.CoordinateSystem == null)
      {
        r.CoordinateSystem = new CoordSystemByVector(LCS.AxisX, LCS.AxisY, LCS.AxisZ);
      }
    }

    public void RefreshPolygonOutline() => RemoveIrrelevantPoints();

    public Plane3D GetPlateGeometry() => Plane;

    public PlateSide GetSideXY() => new PlateSide(LCS.AxisY.ToMediaVector3D());

    public Plate Clone()
    {
      // MemberwiseClone is shallow, so the copy shares Welds, PlateEditorSource, Material, Owner
      // and Parameters with the original; only the system and the region are replaced below.
      var copy = (Plate)MemberwiseClone();
      copy.lcs = new Matrix44(LCS);
      var outline = new PolyLine3D(Region.Outline ?? new PolyLine3D());
      var r = new PlateRegion { Outline = outline, CoordinateSystem = (Region as Region3D)?.CoordinateSystem };
      foreach (var opening in Region.Openings)
      {
        r.Openings.Add(new PolyLine3D(opening));
      }
      copy.region = r;
      return copy;
    }

    public void ApplyEditorRegion(IScriptExecutionContext context, IConnectionModel model, IRegion3D editorRegion, object editorData, IList<int> connectedParts)
    {
      var r = new PlateRegion { Outline = new PolyLine3D(editorRegion.Outline) };
      foreach (var opening in editorRegion.Openings)
      {
        r.Openings.Add(new PolyLine3D(opening));
      }
      // The editor's outline and openings are transformed with the plate system before they
      // replace the region.
      r.Transform(LCS);
      Region = r;
    }

  }
}
