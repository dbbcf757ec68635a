using System.Collections.Generic;
using CI.Geometry3D;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.Material;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A plate of a connection: its kind, thickness, material and system (its plane is the system's
  /// x-y plane at mid-thickness), its outline (in global coordinates), the part that owns it (a
  /// member, or none for a plate of the connection), the operation parameters that made it and its
  /// welds. Several names stand for one value, as the connection library's callers name them: the
  /// system (LCS, CoordinateSystem, Transformation, CoordSystem, PrincipalAxis), the outline's
  /// region (Region, Geometry, Contour, PrincipalRegion), the kind (PartType, Type, PlateType,
  /// Location, ConnectionPartType), the owner (Owner, Parent, ParentPart, ParentObject, Assembly,
  /// and as a member Beam and ParentConnectedBeam) and the parameters (Parameters, Parameter,
  /// SourceParam, Definition, Generator).
  /// </summary>
  public interface IPlate : IWeldable, IConnectionPart
  {
    new int UniqueId { get; set; }

    new string Name { get; set; }

    new double Thickness { get; set; }

    new IMaterial Material { get; set; }

    IConnectionPart Assembly { get; }

    ConnectionPartType PartType { get; set; }

    /// <summary>The plate's number among the plates of its kind (below 1 when it is the only one).</summary>
    int PartTypeSequenceNum { get; set; }

    ConnectionPartType Type { get; set; }

    ConnectionPartType PlateType { get; set; }

    ConnectionPartType Location { get; }

    ConnectionPartType ConnectionPartType { get; }

    ConnectedPlateTypeFlag ConnectedPlateTypeFlag { get; set; }

    WeldTypeCode WeldType { get; set; }

    IMatrix44 LCS { get; set; }

    IMatrix44 CoordinateSystem { get; set; }

    IMatrix44 Transformation { get; set; }

    IMatrix44 CoordSystem { get; }

    IMatrix44 PrincipalAxis { get; }

    /// <summary>The plate's mid-plane.</summary>
    Plane3D Plane { get; set; }

    /// <summary>The plate's mid-plane.</summary>
    Plane3D CenterPlane => Plane;

    PlateSurface Surface { get; }

    PlateSurface PlateSurface { get; }

    PlaneOrientation PlaneOrientation { get; }

    IRegion3D Region { get; set; }

    void ResetGeometry(IRegion3D region);

    PlateRegion Geometry { get; }

    PlateRegion Contour { get; }

    IRegion3D PrincipalRegion { get; }

    IPolyLine3D Outline { get; }

    object Parameter { get; set; }

    object SourceParam { get; set; }

    IStiffenerParam Definition { get; set; }

    object Generator { get; }

    IConnectionPart Owner { get; set; }

    IConnectionPart Parent { get; }

    IConnectionPart ParentPart { get; }

    IConnectionPart ParentObject { get; }

    IConnectedBeam Beam { get; }

    IConnectedBeam ParentConnectedBeam { get; }

    /// <summary>The cross-section the plate was cut from, and the one of the member it belongs to.</summary>
    ICrossSection Template { get; set; }

    ICrossSection CrossSection { get; set; }

    /// <summary>The order in which the plates of the connection were made.</summary>
    int PlateOrder { get; set; }

    IList<IWeld> Welds { get; }

    IList<IWeld> MyWelds => Welds;

    PlateEditorSource PlateEditorSource { get; set; }

    /// <summary>The plate's name for a report when it has none: its assembly's name with its own short name and number.</summary>
    string GetAssemblyNameCombinedWithShortPlateNameWithSequenceNumber();

    void ExchLocalCoord(IMatrix44 lcs);

    void SetCoordSystem(IMatrix44 lcs);

    void SetParameter(object parameter);

    /// <summary>Sets the plate's kind.</summary>
    void SetParentBeam(ConnectionPartType type);

    void SetMaterial(IMaterial material);

    void SetMaterialThickness(double thickness);

    /// <summary>Takes the edges' data (the stiffener's definition) as the plate's parameters.</summary>
    void SetEdges(object edges);

    void SetStiffenerRegion(IRegion3D region);

    /// <summary>The plate's outline, to which closed polylines are added.</summary>
    PlateBorder GetBorder();

    /// <summary>True when the outline is closed and encloses an area.</summary>
    bool IsOutline();

    /// <summary>Drops the outline's segments of no length and joins straight segments that go on in one line; true when any went.</summary>
    bool RemoveIrrelevantPoints();

    /// <summary>Puts the plate's system at the start of its outline when it has none of its own yet.</summary>
    void PlacePlate();

    void FinalizeComputing();

    void RefreshPolygonOutline();

    Plane3D GetPlateGeometry();

    /// <summary>The plate's x-y side: its system's y axis as the outward direction of its edge.</summary>
    PlateSide GetSideXY();

    Plate Clone();

    /// <summary>Sets the plate's outline (and openings) from an editor's region, given in the plate's system.</summary>
    void ApplyEditorRegion(IScriptExecutionContext context, IConnectionModel model, IRegion3D region, object editorData, IList<int> connectedParts);

    new IMaterial GetMaterial() => Material;

    double GetThickness() => Thickness;

    string GetName() => Name;

    /// <summary>A negative volume (it cuts the parts it meets and is no part itself).</summary>
    bool IsNegative() => (PartType & ConnectionPartType.NegativeVolume) != 0;

    /// <summary>The plate's region before the analysis model's changes (its geometry).</summary>
    IRegion3D OriginalGeometry => Geometry;

    /// <summary>The box of the plate's outline in its own system.</summary>
    BoundingBox3D GetBoundingBox()
    {
      var box = new BoundingBox3D();
      foreach (IPoint3D point in GeomOperation.GetPoints(Outline ?? Geometry?.Outline))
      {
        box.Add(LCS.TransformToLCS(point));
      }
      return box;
    }
  }
}
