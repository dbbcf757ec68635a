// Part of the replacement of the K2 solver (see AnalysisModel.AnalysisModelK2): turns the structural
// model into the bars, supports and loads that the replacement solves.
using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using CI.Geometry3D;
using CI.StructModel;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Loading;
using CI.StructModel.Structure;

namespace AnalysisModelCreator
{
  public class StructuralAnalysisDispatch
  {
    /// <summary>
    /// Modulus of steel where a section names no steel material.
    /// </summary>
    private const double DefaultModulus = 210e9;

    /// <summary>
    /// Weight of steel in N/m3 (7850 kg/m3), for self-weight load cases.
    /// </summary>
    private const double SteelWeight = 7850 * 9.81;

    public void GenerateAnalysisModel(IAnalysisModel analysisModel, IStructuralModel structuralModel, AnalysisModelSetupData setupData)
    {
      var model = (AnalysisModelK2)analysisModel;
      model.Clear();
      var physicalTypes = new Dictionary<ICrossSection, PhysicalType1D>();
      IMatSteel anySteel = structuralModel.ContainerStorage.GetContainer<IMaterial>().OfType<IMatSteel>().FirstOrDefault();
      int femId = 1;
      var memberLengths = new Dictionary<int, double>();
      foreach (IMember1D member in structuralModel.ContainerStorage.GetContainer<IMember1D>())
      {
        double start = 0;
        for (int i = 0; i < member.Elements1D.Count; i++)
        {
          IElement1D element = member.Elements1D[i];
          ICrossSection css = element.CrossSectionBegin ?? element.CrossSectionEnd;
          if (css == null)
          {
            throw new ArgumentException($"Element {element.Id} has no cross-section.");
          }
          if (!physicalTypes.TryGetValue(css, out PhysicalType1D physical))
          {
            IMatSteel steel = css.Components?.Items.Select(c => c.Material).OfType<IMatSteel>().FirstOrDefault() ?? anySteel;
            physical = new PhysicalType1D
            {
              ID = physicalTypes.Count + 1,
              E = steel?.E ?? DefaultModulus,
              AreaCrosssection = css.CssCharact.A,
              Ixx = css.CssCharact.It,
              Iyy = css.CssCharact.Ix,
              Izz = css.CssCharact.Iy
            };
            physicalTypes.Add(css, physical);
            model.PhysicalTypes1D.Add(physical);
          }
          var fem = new FemElement1D(FemElement1DType.Beam) { ID = femId++, IdPhysicalType1D = physical.ID };
          model.MapStructuralElem1D[element.Id] = new List<IFemElement1D> { fem };
          var bar = new AnalysisModelK2.Bar
          {
            MemberId = member.Id,
            ElementId = element.Id,
            MemberStart = start,
            Begin = Coordinates(element.LineSegment.StartPoint),
            End = Coordinates(element.LineSegment.EndPoint),
            IdPhysicalType1D = physical.ID
          };
          if (i == 0)
          {
            bar.HingeBeginStiffness = HingeStiffness(member.HingeBegin);
            bar.HingeBeginStiffnessRz = member.HingeBegin?.HingeTypeRZ == HingeTypeInDirrection.Free ? 0 : double.PositiveInfinity;
          }
          if (i == member.Elements1D.Count - 1)
          {
            bar.HingeEndStiffness = HingeStiffness(member.HingeEnd);
            bar.HingeEndStiffnessRz = member.HingeEnd?.HingeTypeRZ == HingeTypeInDirrection.Free ? 0 : double.PositiveInfinity;
          }
          model.Bars.Add(bar);
          start += bar.Length;
        }
        memberLengths[member.Id] = start;
      }

      foreach (IPointSupportNode node in structuralModel.ContainerStorage.GetContainer<IPointSupportNode>())
      {
        var support = new AnalysisModelK2.Support { Id = node.Id, Position = Coordinates(node.GeoPoint) };
        SupportTypeInDirrection[] types = { node.SupportTypeX, node.SupportTypeY, node.SupportTypeZ, node.SupportTypeRX, node.SupportTypeRY, node.SupportTypeRZ };
        for (int i = 0; i < 6; i++)
        {
          support.Fixed[i] = types[i] == SupportTypeInDirrection.Rigid || (types[i] == SupportTypeInDirrection.Flexible && i != 4);
        }
        if (node.SupportTypeRY == SupportTypeInDirrection.Flexible)
        {
          support.SpringRY = node.FlexibleStiffnessRY;
        }
        model.Supports.Add(support);
      }

      IMember1D[] members = structuralModel.ContainerStorage.GetContainer<IMember1D>().ToArray();
      foreach (ILoadCase loadCase in structuralModel.ContainerStorage.GetContainer<ILoadCase>())
      {
        var loads = new AnalysisModelK2.LoadCaseLoads { Id = loadCase.Id };
        foreach (ILoadOnLine load in loadCase.LoadsOnLine)
        {
          IMember1D member = MemberOf(members, load.GeometryPolyLine);
          double length = memberLengths[member.Id];
          loads.LineLoads.Add(new AnalysisModelK2.LineLoad
          {
            MemberId = member.Id,
            From = load.RelativeBeginPosition * length,
            To = load.RelativeEndPosition * length,
            QxBegin = load.Bimp.X,
            QxEnd = load.Eimp.X,
            QyBegin = load.Bimp.Y,
            QyEnd = load.Eimp.Y,
            QzBegin = load.Bimp.Z,
            QzEnd = load.Eimp.Z
          });
        }
        foreach (IPointLoadOnLine load in loadCase.PointLoadsOnLine)
        {
          IMember1D member = MemberOf(members, load.GeometryPolyLine);
          loads.PointLoads.Add(new AnalysisModelK2.PointLoad
          {
            MemberId = member.Id,
            Position = load.RelativePosition * memberLengths[member.Id],
            Fx = load.Fx,
            Fy = load.Fy,
            Fz = load.Fz
          });
        }
        if (loadCase.IsSelfWeight)
        {
          foreach (AnalysisModelK2.Bar bar in model.Bars)
          {
            double q = -SteelWeight * model.PhysicalTypes1D.First(p => p.ID == bar.IdPhysicalType1D).AreaCrosssection;
            loads.LineLoads.Add(new AnalysisModelK2.LineLoad { MemberId = bar.MemberId, From = bar.MemberStart, To = bar.MemberStart + bar.Length, QzBegin = q, QzEnd = q });
          }
        }
        model.LoadCases.Add(loads);
      }
    }

    /// <summary>
    /// The replacement solver generates no strain loads, so no internal forces of strain loads are
    /// there to update.
    /// </summary>
    public static void UpdateInternalForcesOfStrainLoads(AnalysisModelK2 analysisModel)
    {
    }

    private static IMember1D MemberOf(IMember1D[] members, IPolyLine3D polyLine)
    {
      IMember1D member = members.FirstOrDefault(m => m.Geometry == polyLine) ?? members.FirstOrDefault(m => m.Geometry != null && polyLine != null && m.Geometry.Id == polyLine.Id);
      if (member == null)
      {
        throw new ArgumentException("A load lies on a line that is no member.");
      }
      return member;
    }

    private static double HingeStiffness(IHingeElement1D hinge)
    {
      if (hinge == null || hinge.HingeTypeRY == HingeTypeInDirrection.Rigid)
      {
        return double.PositiveInfinity;
      }
      return hinge.HingeTypeRY == HingeTypeInDirrection.Free ? 0 : hinge.InitialStiffnessRY;
    }

    private static double[] Coordinates(IPoint3D point)
    {
      return new[] { point.X, point.Y, point.Z };
    }

    // The analysis model of a connection (ConnectionAnalysisDispatch): the numbering of its items, its
    // nodes, springs and properties, and the texts of its messages.

    /// <summary>The id the connection's 1D elements are numbered from.</summary>
    protected const int originElemen1DId = 1;

    protected MeshSetupData meshSetup;

    protected int lastElemen1DId = originElemen1DId;

    /// <summary>The next property id (shell, 1D and spring properties share one numbering).</summary>
    protected int lastPropertyId = 1;

    protected int lastMaterialId = 1;

    protected int lastCord2RId = 1;

    protected int lastElementListId = 1;

    /// <summary>The ids of the plates that are modelled as rigid (base plates on a rigid foundation).</summary>
    protected IList<int> rigidPlates = new List<int>();

    /// <summary>The thickness of a member's plates by the plate's id (the flange's for the web).</summary>
    protected IDictionary<int, double> mapThicknessPlateBeams = new Dictionary<int, double>();

    /// <summary>The analysis materials of each material by the plate thickness.</summary>
    protected IDictionary<IMaterial, IDictionary<double, MaterialIso>> mapMaterialsThickness = new Dictionary<IMaterial, IDictionary<double, MaterialIso>>();

    /// <summary>A spring of the node's component (1-6) to the ground; returns its id.</summary>
    protected int AddSpring(IAnalysisModel analysisModel, int node, double stiffness, int component)
    {
      return AddSpring(analysisModel, node, 0, stiffness, component);
    }

    /// <summary>A spring between the same component (1-6) of two nodes; returns its id.</summary>
    protected int AddSpring(IAnalysisModel analysisModel, int node1, int node2, double stiffness, int component)
    {
      int id = analysisModel.Springs.Count == 0 ? 1 : analysisModel.Springs.Max(s => s.ID) + 1;
      analysisModel.Springs.Add(new Spring { ID = id, IdNode1 = node1, IdNode2 = node2, Stiffness = stiffness, Component = component });
      return id;
    }

    /// <summary>
    /// The id of the node at the point: a node already there (within 1e-9) or a new one with the next id. The
    /// point takes the node's id; the node goes to createdNodes where one is given.
    /// </summary>
    protected int AddNodeGenerated(IPoint3D point, IList<IPoint3D> nodes, IList<IPoint3D> createdNodes = null)
    {
      IPoint3D node = nodes.FirstOrDefault(n => Math.Abs(n.X - point.X) < 1e-9 && Math.Abs(n.Y - point.Y) < 1e-9 && Math.Abs(n.Z - point.Z) < 1e-9);
      if (node == null)
      {
        point.Id = nodes.Count == 0 ? 1 : nodes[nodes.Count - 1].Id + 1;
        node = CreateAnalysisNode(point);
        nodes.Add(node);
      }
      point.Id = node.Id;
      createdNodes?.Add(node);
      return node.Id;
    }

    /// <summary>A node at the point, with the point's id.</summary>
    protected Node CreateAnalysisNode(IPoint3D point)
    {
      return new Node { X = point.X, Y = point.Y, Z = point.Z, Id = point.Id };
    }

    /// <summary>Adds a 1D property (once) with the next property id; returns its id.</summary>
    protected int AddPhysicalTypes1D(PhysicalType1DGeneral property, IAnalysisModel analysisModel)
    {
      var model = (AnalysisModelK2)analysisModel;
      if (property is PhysicalType1D frame && !model.PhysicalTypes1D.Contains(frame))
      {
        property.ID = lastPropertyId++;
        model.PhysicalTypes1D.Add(frame);
      }
      return property.ID;
    }

    /// <summary>The relative positions a segment's mesh starts from: its two ends.</summary>
    protected IList<double> GetInitialRelativePositions()
    {
      return new List<double> { 0.0, 1.0 };
    }

    /// <summary>For each segment, the element size of each of its parts between its relative positions.</summary>
    protected IDictionary<ISegment3D, IList<double>> SetSegmentSizes(IDictionary<ISegment3D, IList<double>> relativePositions, IDictionary<ISegment3D, double> elementSizes)
    {
      var sizes = new Dictionary<ISegment3D, IList<double>>();
      foreach (KeyValuePair<ISegment3D, IList<double>> segment in relativePositions)
      {
        double size = elementSizes.TryGetValue(segment.Key, out double s) ? s : double.PositiveInfinity;
        sizes.Add(segment.Key, Enumerable.Repeat(size, Math.Max(0, segment.Value.Count - 1)).ToList());
      }
      return sizes;
    }

    protected string ButtWeldWarning() => "A butt weld cannot be made between the edge and the surface of";

    protected string FireAnalysisInterruption() => "The fire analysis is interrupted";

    protected string ReductionFactor() => "reduction factor";

    protected string YieldStrength() => "yield strength";

    protected string TemperatureText() => "temperature";

    protected string ExceedStandardRange() => "exceeds the range of the standard";

    protected string BoltText() => "Bolt";

    protected string PlateText() => "Plate";

    protected string WeldText() => "Weld";
  }
}
