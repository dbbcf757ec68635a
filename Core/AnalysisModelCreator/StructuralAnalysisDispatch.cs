// Part of the replacement of the K2 solver (see AnalysisModel.AnalysisModelK2): turns the structural
// model into the bars, supports and loads that the replacement solves.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using AnalysisModel;
using CI.Geometry3D;
using CI.StructModel;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Loading;
using CI.StructModel.Structure;
using SyneLin.Connections.Model;
using WelmeVan;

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
      IPoint3D node = NodeGenerated(point, nodes);
      createdNodes?.Add(node);
      return node.Id;
    }

    /// <summary>The node at the point (AddNodeGenerated's), the point taking its id.</summary>
    private IPoint3D NodeGenerated(IPoint3D point, IList<IPoint3D> nodes)
    {
      IPoint3D node = nodes.FirstOrDefault(n => Math.Abs(n.X - point.X) < 1e-9 && Math.Abs(n.Y - point.Y) < 1e-9 && Math.Abs(n.Z - point.Z) < 1e-9);
      if (node == null)
      {
        point.Id = nodes.Count == 0 ? 1 : nodes[nodes.Count - 1].Id + 1;
        node = CreateAnalysisNode(point);
        nodes.Add(node);
      }
      point.Id = node.Id;
      return node;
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

    /// <summary>The nodes in the region's system, each a node of its own id (as AnalysisFreeLoad reads them).</summary>
    protected IList<IPoint3D> CreateTransformedNodesForRegion(IList<IPoint3D> nodes, IRegion3D region)
    {
      return CreateTransformedNodesForRegion(nodes, region.LCS);
    }

    /// <summary>The nodes in the system's local coordinates, each a node of its own id.</summary>
    protected IList<IPoint3D> CreateTransformedNodesForRegion(IList<IPoint3D> nodes, IMatrix44 lcs)
    {
      var local = new List<IPoint3D>(nodes.Count);
      foreach (IPoint3D node in nodes)
      {
        IPoint3D point = lcs.TransformToLCS(node);
        local.Add(new Node { X = point.X, Y = point.Y, Z = point.Z, Id = node.Id });
      }
      return local;
    }

    /// <summary>Adds the region's system as a coordinate system of the model; returns its id.</summary>
    protected int AddRegionLCS(IRegion3D region, IAnalysisModel analysisModel)
    {
      IMatrix44 lcs = region.LCS;
      var cord = new Cord2R
      {
        ID = lastCord2RId++,
        PointOrigin = lcs.Origin,
        PointZ = lcs.TransformToGCS(new Point3D(0, 0, 1)),
        PointZX = lcs.TransformToGCS(new Point3D(1, 0, 0))
      };
      analysisModel.Cord2Rs.Add(cord);
      return cord.ID;
    }

    /// <summary>Gives each material that has none an isotropic analysis material with the next id, mapped in MapMaterials.</summary>
    protected void AddMaterialsContainer(AnalysisModelK2 analysisModel, IEnumerable<IMaterial> materials)
    {
      foreach (IMaterial material in materials)
      {
        if (material == null || analysisModel.MapMaterials.ContainsKey(material))
        {
          continue;
        }

        var iso = new MaterialIso { ID = lastMaterialId++, Emodulus = material.E, Gmodulus = material.G, Nu = material.Poisson, Rho = material.UnitMass, A = material.ThermalExpansion };
        analysisModel.MaterialsIso.Add(iso);
        analysisModel.MapMaterials.Add(material, iso.ID);
      }
    }

    /// <summary>
    /// A weld's strengths: the lowest ultimate strength of the parts it joins, the steel of the strongest of them
    /// (whose grade decides the strain limit) and the weld's own ultimate strength.
    /// </summary>
    protected void WeldsMaterial(IWeld weld, out double steelMatMinFu, out IMatSteel steelMaterial, out double weldMatFu)
    {
      steelMatMinFu = AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.GetWeldedItemsMinFu(weld);
      steelMaterial = weld.ConnectedParts.OfType<IPlate>().Select(p => p.Material).OfType<IMatSteel>().OrderByDescending(m => m.fy).FirstOrDefault();
      weldMatFu = AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.GetWeldMaterialFu(weld);
    }

    /// <summary>
    /// Adds to each segment of a group the relative positions where another segment of the group starts or ends
    /// on it, so that meshes meeting there share their nodes.
    /// </summary>
    protected void UpdateRelativePositions(IDictionary<ISegment3D, IList<double>> relativePositions, CancellationToken cancellationToken)
    {
      var ends = relativePositions.Keys.SelectMany(s => new[] { s.StartPoint, s.EndPoint }).ToList();
      foreach (KeyValuePair<ISegment3D, IList<double>> segment in relativePositions)
      {
        cancellationToken.ThrowIfCancellationRequested();
        foreach (IPoint3D end in ends)
        {
          double position = 0.0;
          if (GeomOperation.IsPointOnSegment(segment.Key, end, ref position, 1e-6) && position > 1e-6 && position < 1.0 - 1e-6)
          {
            InsertPosition(segment.Value, position);
          }
        }
      }
    }

    /// <summary>
    /// The relative positions of each segment's mesh: its own and the added ones, each part between two of them
    /// divided into equal pieces no longer than the part's element size.
    /// </summary>
    protected IDictionary<ISegment3D, IList<double>> AddInterMediatePoints(IDictionary<ISegment3D, IList<double>> relativePositions, IDictionary<ISegment3D, IList<double>> segmentSizes, IDictionary<ISegment3D, IList<AddPosition>> addedPositions, IDictionary<ISegment3D, IMatrix44> nonUniformSegments, IAnalysisModel analysisModel)
    {
      var result = new Dictionary<ISegment3D, IList<double>>();
      foreach (KeyValuePair<ISegment3D, IList<double>> segment in relativePositions)
      {
        var positions = new List<double>(segment.Value);
        if (addedPositions.TryGetValue(segment.Key, out IList<AddPosition> added))
        {
          foreach (AddPosition position in added)
          {
            InsertPosition(positions, position.RelativePosition);
          }
        }

        double length = GeomOperation.GetLength(segment.Key);
        segmentSizes.TryGetValue(segment.Key, out IList<double> sizes);
        var divided = new List<double>();
        for (int i = 0; i < positions.Count - 1; i++)
        {
          double size = sizes != null && sizes.Count > 0 ? sizes[Math.Min(i, sizes.Count - 1)] : double.PositiveInfinity;
          double part = positions[i + 1] - positions[i];
          int pieces = size > 0 && !double.IsInfinity(size) ? Math.Max(1, (int)Math.Ceiling((length * part / size) - 1e-9)) : 1;
          for (int k = 0; k < pieces; k++)
          {
            divided.Add(positions[i] + (part * k / pieces));
          }
        }

        if (positions.Count > 0)
        {
          divided.Add(positions[positions.Count - 1]);
        }
        result.Add(segment.Key, divided);
      }
      return result;
    }

    /// <summary>The points of each segment at its relative positions (from its end where reversed).</summary>
    protected void CreatePointsFromRelativePositions(IDictionary<ISegment3D, IList<double>> relativePositions, IDictionary<ISegment3D, IList<IPoint3D>> points, IList<IPoint3D> existingNodes, bool reversed)
    {
      foreach (KeyValuePair<ISegment3D, IList<double>> segment in relativePositions)
      {
        var segmentPoints = new List<IPoint3D>();
        foreach (double position in reversed ? segment.Value.Reverse() : segment.Value)
        {
          IPoint3D point = GeomOperation.GetPointOnSegment(segment.Key, reversed ? 1.0 - position : position);
          IPoint3D node = existingNodes?.FirstOrDefault(n => GeomOperation.IsEqual(n, point, 1e-9));
          segmentPoints.Add(node ?? new Point3D(point.X, point.Y, point.Z));
        }
        points[segment.Key] = segmentPoints;
      }
    }

    /// <summary>Makes the segments' points nodes of the model (a node already at a point is shared): each point in the lists becomes its node.</summary>
    protected void AddNodesToAnalysisModelLocal(IDictionary<ISegment3D, IList<IPoint3D>> segmentPoints, IList<IPoint3D> analysisNodes)
    {
      foreach (IList<IPoint3D> points in segmentPoints.Values)
      {
        for (int i = 0; i < points.Count; i++)
        {
          points[i] = NodeGenerated(points[i], analysisNodes);
        }
      }
    }

    /// <summary>
    /// Meshes each element of the member (a plate's region) into shell elements: its outline, openings and inner
    /// lines through the nodes already made on their segments, finer about the holes' refinement points, and no
    /// coarser than a tube's wall allows (16 elements about its width); the elements take the member's id as their
    /// shell property's and are mapped to it.
    /// </summary>
    protected void MeshMember2D(IMember2D member, AnalysisModelK2 analysisModel, IDictionary<ISegment3D, IList<IPoint3D>> lineNodes, double elementSize, IDictionary<IRegion3D, IDictionary<RefinePoint, IList<IPoint3D>>> holeRefinements, IDictionary<int, double> tubeFlags = null)
    {
      if (tubeFlags != null && tubeFlags.TryGetValue(member.Id, out double tubeWidth) && tubeWidth > 0)
      {
        elementSize = Math.Min(elementSize, Math.PI * tubeWidth / 16.0);
      }

      foreach (IElement2D element in member.Elements2D)
      {
        IRegion3D region = element.GeometricRegion;
        var lcs = new Matrix44(region.LCS);
        var elements = new List<IFemElement2D>();
        var mesher = new AnalysisModelMesher(elementSize, LocalLoop(region.Outline, lineNodes, lcs, true), elements, analysisModel.Nodes, lcs);
        foreach (IPolyLine3D opening in region.Openings)
        {
          mesher.AddHole(LocalLoop(opening, lineNodes, lcs, true));
        }

        foreach (IPolyLine3D line in element.InnerLines ?? new List<IPolyLine3D>())
        {
          mesher.AddInnerLine(LocalLoop(line, lineNodes, lcs, false));
        }

        if (holeRefinements != null && holeRefinements.TryGetValue(region, out IDictionary<RefinePoint, IList<IPoint3D>> refinements))
        {
          foreach (RefinePoint refinement in refinements.Keys)
          {
            mesher.AddRefinementPoint(refinement);
          }
        }

        mesher.GenerateMesh();
        int id = analysisModel.FemElements2D.Count == 0 ? 1 : analysisModel.FemElements2D.Max(e => e.ID) + 1;
        if (!analysisModel.MapStructuralElem2D.TryGetValue(member.Id, out IList<IFemElement2D> mapped))
        {
          mapped = new List<IFemElement2D>();
          analysisModel.MapStructuralElem2D.Add(member.Id, mapped);
        }

        foreach (IFemElement2D femElement in elements)
        {
          femElement.ID = id++;
          femElement.IdPshell = member.Id;
          analysisModel.FemElements2D.Add(femElement);
          mapped.Add(femElement);
        }
      }
    }

    /// <summary>The polyline's points in the system (its segments' mesh nodes where they have them), without the closing point of a loop.</summary>
    private static IList<IPoint3D> LocalLoop(IPolyLine3D polyline, IDictionary<ISegment3D, IList<IPoint3D>> lineNodes, IMatrix44 lcs, bool closed)
    {
      var points = new List<IPoint3D>();
      IPoint3D current = null;
      for (int i = 0; i < polyline.Segments.Count; i++)
      {
        ISegment3D segment = polyline.Segments[i];
        IList<IPoint3D> nodes = lineNodes != null && lineNodes.TryGetValue(segment, out IList<IPoint3D> n) && n.Count > 1 ? n : new List<IPoint3D> { segment.StartPoint, segment.EndPoint };
        // A segment may run against the loop (one edge of two plates): it is followed from the loop's point.
        ISegment3D next = polyline.Segments.Count > 1 ? polyline.Segments[(i + 1) % polyline.Segments.Count] : null;
        bool reverse = current == null
          ? next != null && (GeomOperation.IsEqual(nodes[0], next.StartPoint, 1e-9) || GeomOperation.IsEqual(nodes[0], next.EndPoint, 1e-9))
          : !GeomOperation.IsEqual(nodes[0], current, 1e-9) && GeomOperation.IsEqual(nodes[nodes.Count - 1], current, 1e-9);
        if (reverse)
        {
          nodes = nodes.Reverse().ToList();
        }
        points.AddRange(nodes.Take(nodes.Count - 1));
        current = nodes[nodes.Count - 1];
      }

      if (!closed && polyline.Segments.Count > 0)
      {
        points.Add(polyline.Segments[polyline.Segments.Count - 1].EndPoint);
      }
      return points.Select(p => lcs.TransformToLCS(p)).ToList();
    }

    private static void InsertPosition(IList<double> positions, double position)
    {
      if (positions.Any(p => Math.Abs(p - position) < 1e-9))
      {
        return;
      }
      int index = 0;
      while (index < positions.Count && positions[index] < position)
      {
        index++;
      }
      positions.Insert(index, position);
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
