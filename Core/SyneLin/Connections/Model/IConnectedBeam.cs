using System.Collections.Generic;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.Material;
using SyneLin.Connections.Data;
using SyneLin.Connections.Topology;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A member connected in a joint: its cross-section and material, its system (x along its axis
  /// away from the joint's node, y and z the section's axes), its axis line, where it stands in
  /// the joint (ended or continuous, bearing or not) and the plates it is made of in the joint
  /// (keyed 1 top flange, 2 bottom flange, 3 web for an I section). Several names stand for one
  /// value, as the library's callers name them: the system (LCS, SectionMatrix, CoordSystem,
  /// GetLCS), the axis (BeamAxis, CenterLine, Axis, GetLine) and the plates (Plates,
  /// ConnectedPlates).
  /// </summary>
  public interface IConnectedBeam : IConnectedPart
  {
    bool IsHollowSection();

    bool IsRod();

    string Label { get; set; }

    int InnerType { get; set; }

    double TranslucenOpacity { get; set; }

    BeamType BeamType { get; set; }

    BeamType GetBeamType() => BeamType;

    /// <summary>True for the joint's bearing member (the one the others are connected to).</summary>
    bool IsBearing { get; set; }

    bool IsBearingMember => IsBearing;

    bool IsSectionChanged { get; set; }

    bool IsElasticSectionSet { get; set; }

    bool IsIncludeEffectiveWeb { get; set; }

    ICrossSection CrossSection { get; set; }

    ICrossSection OriginalCrossSection { get; set; }

    IMaterial Material { get; }

    IDictionary<int, IPlate> Plates { get; set; }

    IDictionary<int, IPlate> ConnectedPlates { get; }

    /// <summary>The member's solid blocks.</summary>
    IList<ISolidBlock> Solids { get; }

    IMatrix44 LCS { get; set; }

    IMatrix44 SectionMatrix { get; }

    IMatrix44 CoordSystem { get; }

    /// <summary>The system of the member's section plane: x and y the section's y and z, z along the member.</summary>
    IMatrix44 CoordinateSystemWorld { get; }

    /// <summary>The member's system as a transformation (its origin the offset, its axes the rows).</summary>
    IMatrix44 Transform { get; }

    StraightLine BeamAxis { get; }

    BeamLine CenterLine { get; }

    StraightLine Axis { get; }

    /// <summary>The axis the member's section turns about (its own axis).</summary>
    object RotationAxis { get; }

    /// <summary>The member's axis within the joint, from the node out to its end there.</summary>
    ISegment3D Segment { get; }

    IList<ISegment3D> Segments { get; }

    /// <summary>The stub segment the beam ends in, if any.</summary>
    IBeamSegmentStub Stub { get; set; }

    BeamEnd BeamEnds { get; set; }

    ConnectedBeamPosition Position { get; set; }

    IConnectedBeamPosition BeamPosition { get; }

    ICircumscribedBox CircumscribedBox { get; set; }

    ICircumscribedBox BoundingBox { get; }

    IConnectionModel ParentConnectionModel { get; set; }

    /// <summary>The connection the member is in (its plates, the member's included).</summary>
    BeamConnection Connection { get; }

    /// <summary>The member as the plane of its web and its section.</summary>
    BeamMember Member { get; }

    IList<IUncoiledSegment> UncoiledSegments { get; }

    /// <summary>The stiffeners placed on the member.</summary>
    PlateGroup StiffeningThisMember { get; }

    IList<SupportedEdge> SupportedEdges { get; }

    PlateGroup ConnectedBeamSegment { get; }

    IList<object> CutOperations { get; }

    object Properties { get; set; }

    object Operation { get; set; }

    object Params { get; set; }

    IPoint3D LocCutOutPoint { get; set; }

    bool IsPrimary();

    bool IsSecondary();

    bool IsSelected();

    bool IsMainMember();

    bool IsStub();

    bool IsColumn();

    bool IsPlateMember();

    bool IsColumnWebHorizontal();

    bool IsColumnWebVertical();

    StraightLine GetLine();

    IMatrix44 GetLCS() => LCS;

    IMatrix44 GetGlobalTransformationMatrix() => LCS;

    IList<SupportedEdge> GetSupportedEdges() => SupportedEdges;

    ICrossSection GetCrossSection() => CrossSection;

    PlateGroup GetParts() => new PlateGroup(Plates.Values);

    /// <summary>The member's web plate (the first plate of the web kind, else the last plate).</summary>
    IPlate GetWebPlate();

    /// <summary>The member's plate with the id (null if none).</summary>
    IPlate GetPlate(int plateId) => System.Linq.Enumerable.FirstOrDefault(Plates.Values, p => p.Id == plateId);

    /// <summary>The member's plate at the index, in the order of <see cref="Plates"/> (null if none).</summary>
    IPlate GetIndexPlate(int index) => System.Linq.Enumerable.ElementAtOrDefault(Plates.Values, index);

    /// <summary>The outline of the member's section in its section plane.</summary>
    IPolygon2D GetCrossSectionOutline();

    /// <summary>The point where the member meets the connection (its system's origin).</summary>
    IPoint3D ConnectionPoint => LCS.Origin;

    /// <summary>The member's axis in the connection, from its connection point along its x axis.</summary>
    IPolyLine3D ReferenceLine => new PolyLine3D(new[] { Segment });

    /// <summary>Where the member's reference point lies along it (0 its start, 0.5 its middle, 1 its end).</summary>
    double PositionOnRefLine => BeamPosition.X0;

    /// <summary>The member's box in its own system.</summary>
    ICircumscribedBox BoundingBoxInLcs => CircumscribedBox;

    /// <summary>The welds between the member's own plates (of a welded section), by their ids.</summary>
    IDictionary<int, IWeld> InternalWelds { get; }

    /// <summary>The member is made of its section's uncoiled plates (a cold-formed section).</summary>
    bool IsUncoiled { get; set; }

    /// <summary>The member ends at the connection with its end point (its reference point at its end).</summary>
    bool IsConnectedByEndPoint() => (Position & ConnectedBeamPosition.Ended) != 0 && PositionOnRefLine > 0.5;

    /// <summary>The member runs on through the connection.</summary>
    bool IsContinuous() => (Position & ConnectedBeamPosition.Continuous) != 0;

    /// <summary>The plastic axial resistance of the member's section (area times its steel's yield strength).</summary>
    double Npl() => (CrossSection?.CssCharact?.A ?? 0.0) * ((Material as IMatSteel)?.fy ?? 0.0);

    /// <summary>True for a member an operation added (flag bits 0x70000000 in its operation id).</summary>
    bool IsAddedMember() => (OperationId & 0x70000000) != 0;

    /// <summary>The parameters of the member's segment operation (null for a member no such operation made).</summary>
    SyneLin.Connections.Data.ICreateSegmentParam GetParameters() => Properties as SyneLin.Connections.Data.ICreateSegmentParam;

    bool IsTimberSection() => Material is CI.StructModel.Libraries.Material.IMatTimber;

    /// <summary>A hollow section of one closed wall (round or rectangular tube).</summary>
    bool IsTube() => IsHollowSection();

    /// <summary>A member made of negative volumes only (a cut-out, no material).</summary>
    bool IsNegative() => Plates != null && Plates.Count > 0 && System.Linq.Enumerable.All(Plates.Values, p => p.IsNegative());

    int GetId() => Id;

    string GetName() => Name;
  }
}
