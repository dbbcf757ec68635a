using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.Material;
using SyneLin.Connections.Data;
using SyneLin.Connections.Topology;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A member connected in a joint (see <see cref="IConnectedBeam"/>): its section, system,
  /// length in the joint and plates.
  /// </summary>
  public class ConnectedBeam : ConnectionPartBase, IConnectedBeam, IWeldable
  {
    private IMatrix44 lcs = new Matrix44();

    public ConnectedBeam()
    {
    }

    public ConnectedBeam(IConnectionModel model)
    {
      ParentConnectionModel = model;
    }

    public double Thickness { get; set; }

    public IMaterial Material
    {
      get => material ?? CrossSection?.Components?.Items?.FirstOrDefault()?.Material;
      set => material = value;
    }

    private IMaterial material;

    public bool HollowSection { get; set; }

    public bool Rod { get; set; }

    public bool IsHollowSection() => HollowSection;

    public IDictionary<int, IWeld> InternalWelds { get; } = new Dictionary<int, IWeld>();

    public bool IsUncoiled { get; set; }

    public bool IsRod() => Rod;

    public string Label { get; set; }

    public int InnerType { get; set; }

    public double TranslucenOpacity { get; set; }

    public BeamType BeamType { get; set; }

    public bool IsBearing { get; set; }

    public bool IsSectionChanged { get; set; }

    public bool IsElasticSectionSet { get; set; }

    public bool IsIncludeEffectiveWeb { get; set; }

    public ICrossSection CrossSection { get; set; }

    public ICrossSection OriginalCrossSection { get; set; }

    /// <summary>The member's length in the joint (m), from the node along its x axis.</summary>
    public double Length { get; set; } = 1.0;

    /// <summary>Where the member's reference point lies along its whole member (0 its start, 1 its end).</summary>
    public double RelativePosition { get; set; }

    public IDictionary<int, IPlate> Plates { get; set; } = new Dictionary<int, IPlate>();

    public IList<ISolidBlock> Solids { get; } = new List<ISolidBlock>();

    public IDictionary<int, IPlate> ConnectedPlates => Plates;

    public IMatrix44 LCS
    {
      get => lcs;
      set => lcs = value ?? new Matrix44();
    }

    public IMatrix44 SectionMatrix => LCS;

    public IMatrix44 CoordSystem => LCS;

    public IMatrix44 CoordinateSystemWorld => new Matrix44(LCS.Origin, LCS.AxisY, LCS.AxisZ, LCS.AxisX);

    public IMatrix44 Transform => LCS;

    public StraightLine BeamAxis => CenterLine;

    public BeamLine CenterLine => new BeamLine(LCS);

    public StraightLine Axis => CenterLine;

    public object RotationAxis => CenterLine;

    public ISegment3D Segment => new LineSegment3D(new CI.Geometry3D.Point3D(LCS.Origin), LCS.TransformToGCS(new CI.Geometry3D.Point3D(Length, 0, 0)));

    public IList<ISegment3D> Segments => new List<ISegment3D> { Segment };

    public IBeamSegmentStub Stub { get; set; }

    public double PositionOnRefLine => RelativePosition;

    public BeamEnd BeamEnds { get; set; }

    public ConnectedBeamPosition Position { get; set; } = ConnectedBeamPosition.Ended;

    public IConnectedBeamPosition BeamPosition => new ConnectedBeamPositionData(RelativePosition, BeamAxis);

    public ICircumscribedBox CircumscribedBox
    {
      get => circumscribedBox ??= new CircumscribedBox(this, 0.0, Length, SegmentPlates(), new List<ISolidBlock>());
      set => circumscribedBox = value;
    }

    private ICircumscribedBox circumscribedBox;

    public ICircumscribedBox BoundingBox => CircumscribedBox;

    public IConnectionModel ParentConnectionModel { get; set; }

    public BeamConnection Connection => new BeamConnection(ParentConnectionModel?.Plates.Values ?? Plates.Values);

    public BeamMember Member => new BeamMember(this);

    public IList<IUncoiledSegment> UncoiledSegments { get; } = new List<IUncoiledSegment>();

    public PlateGroup StiffeningThisMember => new PlateGroup((ParentConnectionModel?.Plates.Values ?? Enumerable.Empty<IPlate>()).Where(p => p.PartType == ConnectionPartType.Stiffener && (p.Parameter as IStiffenerParam)?.RootObject == this));

    public IList<SupportedEdge> SupportedEdges { get; } = new List<SupportedEdge>();

    public PlateGroup ConnectedBeamSegment => new PlateGroup(Plates.Values);

    public IList<object> CutOperations { get; } = new List<object>();

    public object Properties { get; set; }

    public object Operation { get; set; }

    public object Params { get; set; }

    public IPoint3D LocCutOutPoint { get; set; }

    public bool IsPrimary() => IsBearing;

    public bool IsSecondary() => !IsBearing && (Position & ConnectedBeamPosition.Ended) != 0 && IsHollowSection();

    public bool IsSelected() => Selected;

    /// <summary>True when the member is picked in the joint (its stiffeners then stop where its axis ends).</summary>
    public bool Selected { get; set; }

    public bool IsMainMember() => IsBearing;

    public bool IsStub() => BeamType == BeamType.Stub;

    /// <summary>True when the member's axis is within 45 degrees of vertical.</summary>
    public bool IsColumn() => System.Math.Abs(LCS.AxisX.Normalize.DirectionZ) > System.Math.Sqrt(0.5);

    public bool IsPlateMember() => Plates.Count == 1 && CrossSection == null;

    public bool IsColumnWebHorizontal() => IsColumn() && System.Math.Abs(LCS.AxisZ.Normalize.DirectionZ) < 1e-6;

    public bool IsColumnWebVertical() => IsColumn() && System.Math.Abs(LCS.AxisY.Normalize.DirectionZ) < 1e-6;

    public StraightLine GetLine() => CenterLine;

    public IPlate GetWebPlate() => Plates.Values.FirstOrDefault(p => p.PartType == ConnectionPartType.Web || p.PartType == ConnectionPartType.Column_Web) ?? Plates.Values.LastOrDefault();

    public IPolygon2D GetCrossSectionOutline()
    {
      var outline = new Polygon2D();
      var rect = CI.StructModel.BasicTypes.CrossSectionHelper.ComputeAbsoluteRectangle(CrossSection);
      outline.Add(rect.TopLeft);
      outline.Add(rect.TopRight);
      outline.Add(rect.BottomRight);
      outline.Add(rect.BottomLeft);
      return outline;
    }

    /// <summary>The member's plates by the centre-line segment of the section component each comes from.</summary>
    private IDictionary<ICssCenterLineSegment, Plates> SegmentPlates()
    {
      var result = new Dictionary<ICssCenterLineSegment, Plates>();
      foreach (var plate in Plates.Values)
      {
        if (plate.Parameter is ICssCenterLineSegment segment)
        {
          if (!result.TryGetValue(segment, out var list))
          {
            result[segment] = list = new Plates();
          }
          list.Add(plate);
        }
      }
      return result;
    }

    /// <summary>How the member's ends are held in the analysis: its position in the joint and its supported edges' conditions.</summary>
    public BeamProperties GetBeamProperties() => new BeamProperties
    {
      SupportCode = Position,
      SegmentEndBehavior = SupportedEdges.Aggregate(BeamSegmentEndFlags.None, (flags, edge) => flags | edge.Flags)
    };
  }
}
