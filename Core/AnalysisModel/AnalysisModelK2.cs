// Replacement of the K2 solver's analysis model. The K2 engine is an outside native program that
// cannot be had here; this class holds what StructuralAnalysisDispatch generates from the structural
// model and solves it itself: a linear, first-order beam FEM (Euler-Bernoulli bars with axial force,
// torsion and bending about both axes, each bar cut into MeshSetupData.BarDiv parts, consistent loads
// integrated exactly, member-end hinges about y and flexible RY supports as springs) in the axes the
// model uses: a plane frame, a grid or a space frame (see BeamSolver); a mechanism is refused.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using CI;
using CI.StructModel.Structure;

namespace AnalysisModel
{
  public class AnalysisModelK2 : IAnalysisModel
  {
    private static readonly Dictionary<string, AnalysisModelK2> Instances = new Dictionary<string, AnalysisModelK2>();

    private AnalysisModelK2(string workingDirectory)
    {
      WorkingDirectory = workingDirectory;
      cacheKey = workingDirectory;
    }

    /// <summary>
    /// A model of no folder yet (a connection's stage model, whose folder is set for each case).
    /// </summary>
    public AnalysisModelK2()
    {
    }

    private readonly string cacheKey;

    /// <summary>
    /// One model for each result folder, so that result readers find the model that was solved there.
    /// </summary>
    public static AnalysisModelK2 GetInstance(string workingDirectory)
    {
      string key = Path.GetFullPath(workingDirectory);
      lock (Instances)
      {
        if (!Instances.TryGetValue(key, out AnalysisModelK2 model))
        {
          model = new AnalysisModelK2(key);
          Instances.Add(key, model);
        }
        return model;
      }
    }

    /// <summary>
    /// One model for each result folder and file name (a connection's stress and stiffness models
    /// share the connection's folder).
    /// </summary>
    public static AnalysisModelK2 GetInstance(string workingDirectory, string fileName)
    {
      string key = Path.Combine(Path.GetFullPath(workingDirectory), Path.GetFileNameWithoutExtension(fileName));
      lock (Instances)
      {
        if (!Instances.TryGetValue(key, out AnalysisModelK2 model))
        {
          model = new AnalysisModelK2(key) { WorkingDirectory = Path.GetFullPath(workingDirectory), FileNameNoExt = Path.GetFileNameWithoutExtension(fileName) };
          Instances.Add(key, model);
        }
        return model;
      }
    }

    public string WorkingDirectory { get; private set; }

    /// <summary>
    /// The folder the solver's files are written to and read from (a connection's model is moved
    /// to each load case's folder in turn).
    /// </summary>
    public string Directory
    {
      get => WorkingDirectory;
      set => WorkingDirectory = value;
    }

    /// <summary>
    /// The name of the solver's files, without folder and extension.
    /// </summary>
    public string FileNameNoExt { get; private set; } = "SolverInput";

    /// <summary>
    /// The solver's files in the folder, without extension.
    /// </summary>
    public string NameSolverInputFileNoExt => Path.Combine(WorkingDirectory ?? string.Empty, FileNameNoExt);

    public MeshSetupData MeshSetupData { get; } = new MeshSetupData();

    public IList<PhysicalType1D> PhysicalTypes1D { get; } = new List<PhysicalType1D>();

    public IDictionary<int, IList<IFemElement1D>> MapStructuralElem1D { get; } = new Dictionary<int, IList<IFemElement1D>>();

    public List<Bar> Bars { get; } = new List<Bar>();

    public List<Support> Supports { get; } = new List<Support>();

    public List<LoadCaseLoads> LoadCases { get; } = new List<LoadCaseLoads>();

    /// <summary>
    /// Results of the last solve, one entry for each load case id.
    /// </summary>
    public IDictionary<int, LoadCaseResults> Results { get; } = new Dictionary<int, LoadCaseResults>();

    public SolverAnalysisType AnalysisType { get; set; }

    public IList<CI.Geometry3D.IPoint3D> Nodes { get; } = new List<CI.Geometry3D.IPoint3D>();

    public IDictionary<int, CI.Geometry3D.IPoint3D> MapedNodes { get; } = new Dictionary<int, CI.Geometry3D.IPoint3D>();

    /// <summary>Gathers the nodes by their ids.</summary>
    public void RefreshMappedNodes()
    {
      MapedNodes.Clear();
      foreach (CI.Geometry3D.IPoint3D node in Nodes)
      {
        MapedNodes[node.Id] = node;
      }
    }

    public List<IFemElement1D> FemElements1D { get; } = new List<IFemElement1D>();

    public IList<IFemElement2D> FemElements2D { get; } = new List<IFemElement2D>();

    public IList<IFemElement1D> CBushs { get; } = new List<IFemElement1D>();

    public IList<ICGap> CGaps { get; } = new List<ICGap>();

    public IList<IPGap> PGaps { get; } = new List<IPGap>();

    public IList<IPBush> PBushs { get; } = new List<IPBush>();

    public IList<IPBush20> PBushs20 { get; } = new List<IPBush20>();

    public IList<IPBush21> PBushs21 { get; } = new List<IPBush21>();

    public IList<IContactElement> ContactElements { get; } = new List<IContactElement>();

    public IList<ICord2R> Cord2Rs { get; } = new List<ICord2R>();

    public IList<IElementsList> ElementsLists { get; } = new List<IElementsList>();

    public IElementsList EigbIgnoreList { get; set; }

    IList<SolverLoadCase> IAnalysisModel.LoadCases => SolverLoadCases;

    /// <summary>The connection model's load cases (the frame's are LoadCases).</summary>
    public IList<SolverLoadCase> SolverLoadCases { get; } = new List<SolverLoadCase>();

    public IList<IMaterialNonlinearity> MaterialsNel { get; } = new List<IMaterialNonlinearity>();

    public IList<IMaterialNonlinearity> MaterialsNelWelds { get; } = new List<IMaterialNonlinearity>();

    public IList<IMaterialDiagram> MaterialsDiagram { get; } = new List<IMaterialDiagram>();

    public IList<IMaterial30> MaterialsFoundation { get; } = new List<IMaterial30>();

    public IList<MaterialIso> MaterialsIso { get; } = new List<MaterialIso>();

    public IList<IMpc> Mpcs { get; } = new List<IMpc>();

    public IList<INlparm6> NlParm6s { get; } = new List<INlparm6>();

    public IList<IRbe3> Rbes3 { get; } = new List<IRbe3>();

    public IList<ISinglePointConstraint> SinglePointsConstraint { get; } = new List<ISinglePointConstraint>();

    public IList<ISpring> Springs { get; } = new List<ISpring>();

    public IDictionary<int, IList<IFemElement2D>> MapStructuralElem2D { get; } = new Dictionary<int, IList<IFemElement2D>>();

    public IDictionary<int, HashSet<int>> MapBasePlateAnchorNodeIds { get; } = new Dictionary<int, HashSet<int>>();

    public IDictionary<int, Node> MapBeamReferenceNode { get; } = new Dictionary<int, Node>();

    public IDictionary<int, IList<int>> MapConnectorElement { get; } = new Dictionary<int, IList<int>>();

    public IList<Tuple<int, int>> MapContactPairs { get; } = new List<Tuple<int, int>>();

    public IDictionary<int, int> MapCrtBlock { get; } = new Dictionary<int, int>();

    public IDictionary<CI.Geometry3D.ISegment3D, IList<CI.Geometry3D.IPoint3D>> MapLineNodes { get; } = new Dictionary<CI.Geometry3D.ISegment3D, IList<CI.Geometry3D.IPoint3D>>();

    public IDictionary<int, (Node, Node)> MapPinElementNodes { get; } = new Dictionary<int, (Node, Node)>();

    public IDictionary<int, IList<int>> MapShearSprings { get; } = new Dictionary<int, IList<int>>();

    public IDictionary<int, IList<int>> MapSubsoil { get; } = new Dictionary<int, IList<int>>();

    public IDictionary<int, IList<int>> MapSupportSprings { get; } = new Dictionary<int, IList<int>>();

    public IDictionary<int, IList<IFemElement2D>> MapWeldElements { get; } = new Dictionary<int, IList<IFemElement2D>>();

    public IDictionary<int, IList<CI.Geometry3D.IPoint3D>> MapWeldPoints { get; } = new Dictionary<int, IList<CI.Geometry3D.IPoint3D>>();

    public IList<CBcond> CBconds { get; } = new List<CBcond>();

    public IList<Csdefc> Csdefcs { get; } = new List<Csdefc>();

    public IList<Eigb> Eigbs { get; } = new List<Eigb>();

    public IList<Pshell> Pshells { get; } = new List<Pshell>();

    public IList<Rbe2> Rbes { get; } = new List<Rbe2>();

    public IList<Rbe2> RbesWeld { get; } = new List<Rbe2>();

    /// <summary>The reference nodes of each member, by the member's id, then by the node's id.</summary>
    public IDictionary<int, IDictionary<int, Node>> MapReferencePoints { get; } = new Dictionary<int, IDictionary<int, Node>>();

    /// <summary>The ids of the analysis materials of the structure's materials.</summary>
    public IDictionary<CI.StructModel.Libraries.Material.IMaterial, int> MapMaterials { get; } = new Dictionary<CI.StructModel.Libraries.Material.IMaterial, int>();

    /// <summary>
    /// Drops the maps from the structural items to the analysis items.
    /// </summary>
    public void ClearMaps()
    {
      MapStructuralElem1D.Clear();
      MapStructuralElem2D.Clear();
      MapedNodes.Clear();
      MapBasePlateAnchorNodeIds.Clear();
      MapBeamReferenceNode.Clear();
      MapConnectorElement.Clear();
      MapContactPairs.Clear();
      MapCrtBlock.Clear();
      MapLineNodes.Clear();
      MapPinElementNodes.Clear();
      MapShearSprings.Clear();
      MapSubsoil.Clear();
      MapSupportSprings.Clear();
      MapWeldElements.Clear();
      MapWeldPoints.Clear();
      MapReferencePoints.Clear();
      MapMaterials.Clear();
    }

    /// <summary>
    /// Takes the nodes, elements, materials, constraints and loads of another model (a stability
    /// model is the stress model's, analysed another way).
    /// </summary>
    public void AddReferencies(IAnalysisModel model)
    {
      var source = (AnalysisModelK2)model;
      Nodes.AddRange(source.Nodes);
      RefreshMappedNodes();
      FemElements1D.AddRange(source.FemElements1D);
      FemElements2D.AddRange(source.FemElements2D);
      CBushs.AddRange(source.CBushs);
      CGaps.AddRange(source.CGaps);
      PGaps.AddRange(source.PGaps);
      PBushs.AddRange(source.PBushs);
      PBushs20.AddRange(source.PBushs20);
      PBushs21.AddRange(source.PBushs21);
      ContactElements.AddRange(source.ContactElements);
      Cord2Rs.AddRange(source.Cord2Rs);
      ElementsLists.AddRange(source.ElementsLists);
      SolverLoadCases.AddRange(source.SolverLoadCases);
      MaterialsNel.AddRange(source.MaterialsNel);
      MaterialsNelWelds.AddRange(source.MaterialsNelWelds);
      MaterialsDiagram.AddRange(source.MaterialsDiagram);
      MaterialsFoundation.AddRange(source.MaterialsFoundation);
      MaterialsIso.AddRange(source.MaterialsIso);
      Mpcs.AddRange(source.Mpcs);
      NlParm6s.AddRange(source.NlParm6s);
      Rbes3.AddRange(source.Rbes3);
      SinglePointsConstraint.AddRange(source.SinglePointsConstraint);
      Springs.AddRange(source.Springs);
      Pshells.AddRange(source.Pshells);
      Rbes.AddRange(source.Rbes);
      RbesWeld.AddRange(source.RbesWeld);
      PhysicalTypes1D.AddRange(source.PhysicalTypes1D);
      EigbIgnoreList = source.EigbIgnoreList;
    }

    /// <summary>
    /// Makes the analysis linear: the materials' nonlinear laws and the nonlinear iteration's
    /// parameters are dropped.
    /// </summary>
    public void RemoveNonlinearity()
    {
      MaterialsNel.Clear();
      MaterialsNelWelds.Clear();
      NlParm6s.Clear();
    }

    /// <summary>
    /// Empties the model: the frame's bars, supports, loads and results, and a connection's
    /// nodes, elements, materials, constraints and loads with their maps (a connection's model is
    /// made anew for each analysis).
    /// </summary>
    public void Clear()
    {
      PhysicalTypes1D.Clear();
      MapStructuralElem1D.Clear();
      Bars.Clear();
      Supports.Clear();
      LoadCases.Clear();
      Results.Clear();
      ClearMaps();
      Nodes.Clear();
      FemElements1D.Clear();
      FemElements2D.Clear();
      CBushs.Clear();
      CGaps.Clear();
      PGaps.Clear();
      PBushs.Clear();
      PBushs20.Clear();
      PBushs21.Clear();
      ContactElements.Clear();
      Cord2Rs.Clear();
      ElementsLists.Clear();
      SolverLoadCases.Clear();
      MaterialsNel.Clear();
      MaterialsNelWelds.Clear();
      MaterialsDiagram.Clear();
      MaterialsFoundation.Clear();
      MaterialsIso.Clear();
      Mpcs.Clear();
      NlParm6s.Clear();
      Rbes3.Clear();
      SinglePointsConstraint.Clear();
      Springs.Clear();
      CBconds.Clear();
      Csdefcs.Clear();
      Eigbs.Clear();
      Pshells.Clear();
      Rbes.Clear();
      RbesWeld.Clear();
    }

    public void DeleteSolverFiles()
    {
      if (System.IO.Directory.Exists(WorkingDirectory))
      {
        foreach (string file in System.IO.Directory.GetFiles(WorkingDirectory, FileNameNoExt + ".*"))
        {
          File.Delete(file);
        }
      }
    }

    /// <summary>
    /// The model is held in memory (one for each folder, see GetInstance), so its changes stand as
    /// they are made; nothing is written.
    /// </summary>
    public void Commit()
    {
    }

    /// <summary>
    /// The model leaves the folder's cache; a later GetInstance of the folder makes a new one.
    /// </summary>
    public void Dispose()
    {
      Clear();
      lock (Instances)
      {
        if (cacheKey != null)
        {
          Instances.Remove(cacheKey);
        }
      }
    }

    public string InputFilePath => NameSolverInputFileNoExt + ".xml";

    public const string SolverErrFileExt = ".err";

    public string StatusFilePath => NameSolverInputFileNoExt + SolverErrFileExt;

    /// <summary>
    /// Writes the model as the solver's input; the solver reads it back from this file.
    /// </summary>
    public void WriteExchangeFile(bool theoriII)
    {
      System.IO.Directory.CreateDirectory(WorkingDirectory);
      var root = new XElement("Model", new XAttribute("TheoriII", theoriII), new XAttribute("BarDiv", MeshSetupData.BarDiv),
        PhysicalTypes1D.Select(p => new XElement("PhysicalType1D", new XAttribute("ID", p.ID), new XAttribute("E", Num(p.E)),
          new XAttribute("A", Num(p.AreaCrosssection)), new XAttribute("Ixx", Num(p.Ixx)), new XAttribute("Iyy", Num(p.Iyy)), new XAttribute("Izz", Num(p.Izz)))),
        Bars.Select(b => new XElement("Bar", new XAttribute("Member", b.MemberId), new XAttribute("Start", b.MemberStart),
          new XAttribute("Physical", b.IdPhysicalType1D), Point("Beg", b.Begin), Point("End", b.End),
          new XAttribute("HingeBegin", Num(b.HingeBeginStiffness)), new XAttribute("HingeEnd", Num(b.HingeEndStiffness)),
          new XAttribute("HingeBeginRz", Num(b.HingeBeginStiffnessRz)), new XAttribute("HingeEndRz", Num(b.HingeEndStiffnessRz)))),
        Supports.Select(s => new XElement("Support", new XAttribute("Id", s.Id), Point("At", s.Position),
          new XAttribute("Fixed", string.Join(",", s.Fixed.Select(f => f ? "1" : "0"))), new XAttribute("SpringRY", Num(s.SpringRY)))),
        LoadCases.Select(lc => new XElement("LoadCase", new XAttribute("Id", lc.Id),
          lc.LineLoads.Select(l => new XElement("Line", new XAttribute("Member", l.MemberId), new XAttribute("From", Num(l.From)), new XAttribute("To", Num(l.To)),
            new XAttribute("Qx", $"{Num(l.QxBegin)},{Num(l.QxEnd)}"), new XAttribute("Qy", $"{Num(l.QyBegin)},{Num(l.QyEnd)}"), new XAttribute("Qz", $"{Num(l.QzBegin)},{Num(l.QzEnd)}"))),
          lc.PointLoads.Select(p => new XElement("Point", new XAttribute("Member", p.MemberId), new XAttribute("At", Num(p.Position)),
            new XAttribute("Fx", Num(p.Fx)), new XAttribute("Fy", Num(p.Fy)), new XAttribute("Fz", Num(p.Fz)))))));
      root.Save(InputFilePath);
    }

    /// <summary>
    /// Writes a connection's model in the model's folder as the joint solver's input (.nas, bulk
    /// data cards): its nodes (GRID, with the system their displacements are given in), its 1D and
    /// 2D elements and its load cases' forces and moments at nodes, each element and force in the
    /// card its class writes. That solver is not had here (SolverRunner gives no process), so
    /// this plain input holds the mesh and the loads only. Gives the file's path.
    /// </summary>
    public string WriteSolverInput()
    {
      System.IO.Directory.CreateDirectory(WorkingDirectory);
      var lines = new List<string> { AnalysisType == SolverAnalysisType.BucklingAnalysis ? "SOL 105" : "SOL 106", "CEND", "BEGIN BULK" };
      foreach (CI.Geometry3D.IPoint3D node in Nodes)
      {
        int system = (node as Node)?.McID ?? 0;
        lines.Add(string.Format(CultureInfo.InvariantCulture, "{0,-8}{1,-8}{2,-8}{3,-8}{4,-8}{5,-8}{6,-8}", "GRID", node.Id, string.Empty,
          NastranFormat.DoubleToStringFormated(node.X), NastranFormat.DoubleToStringFormated(node.Y), NastranFormat.DoubleToStringFormated(node.Z), system > 0 ? system.ToString(CultureInfo.InvariantCulture) : string.Empty));
      }
      lines.AddRange(FemElements1D.Select(e => e.ToString()));
      lines.AddRange(FemElements2D.Select(e => e.ToString()));
      foreach (SolverLoadCase loadCase in SolverLoadCases)
      {
        lines.AddRange(loadCase.ForcesInNode.Select(f => f.ToString()));
        lines.AddRange(loadCase.MomentsInNode.Select(m => string.Format(CultureInfo.InvariantCulture, "{0,-8}{1,-8}{2,-8}{3,-8}{4,-8}{5,-8}{6,-8}{7,-8}", "MOMENT", m.ID, m.IdNode, "0", "1.",
          NastranFormat.DoubleToStringFormatedPlus(m.MomentX), NastranFormat.DoubleToStringFormatedPlus(m.MomentY), NastranFormat.DoubleToStringFormatedPlus(m.MomentZ))));
      }
      lines.Add("ENDDATA");
      string path = NameSolverInputFileNoExt + ".nas";
      File.WriteAllLines(path, lines);
      return path;
    }

    public bool SolverStatus(out ISolverStatus status)
    {
      return K2Solver.GetAnalysisStatusFromXmlFile(StatusFilePath, out status);
    }

    /// <summary>
    /// Solves every load case, writes the result files and the status file that SolverStatus reads.
    /// </summary>
    public void Solve(string deformationFileExtension, string localDeformationFileExtension)
    {
      Results.Clear();
      string message = "Analysis finished";
      string type = "msg";
      int id = 1;
      try
      {
        var solver = new BeamSolver(this);
        foreach (LoadCaseLoads lc in LoadCases)
        {
          Results[lc.Id] = solver.Solve(lc);
        }
        WriteResultFiles(deformationFileExtension, localDeformationFileExtension);
      }
      catch (Exception ex) when (ex is InvalidOperationException || ex is ArgumentException)
      {
        message = ex.Message;
        type = "err";
        id = 100;
      }
      new XElement("Status", new XElement("Caption", message), new XElement("Id", id), new XElement("MsgType", type),
        new XElement("StopReason", "didNotStop")).Save(StatusFilePath);
    }

    /// <summary>
    /// The raw result files: internal forces with the reactions (.S6S, copied for the cross-section
    /// forces to .NCS), and the deformations under the extensions that the caller gives.
    /// </summary>
    private void WriteResultFiles(string deformationFileExtension, string localDeformationFileExtension)
    {
      var forces = new List<string>();
      var deform = new List<string>();
      foreach (var lc in Results)
      {
        foreach (var member in lc.Value.Members)
        {
          foreach (SectionResult s in member.Value)
          {
            forces.Add($"F;{lc.Key};{member.Key};{Num(s.Dx)};{string.Join(";", s.Forces.Select(v => Num(v)))}");
            deform.Add($"D;{lc.Key};{member.Key};{Num(s.Dx)};{string.Join(";", s.Deformations.Select(v => Num(v)))}");
          }
        }
        foreach (var r in lc.Value.Reactions)
        {
          forces.Add($"R;{lc.Key};{r.Key};0;{string.Join(";", r.Value.Select(v => Num(v)))}");
        }
      }
      DeformationFileExtension = deformationFileExtension;
      File.WriteAllLines(ResultFile(".S6S"), forces);
      File.WriteAllLines(ResultFile(".NCS"), forces);
      File.WriteAllLines(ResultFile(deformationFileExtension), deform);
      File.WriteAllLines(ResultFile(localDeformationFileExtension), deform);
    }

    /// <summary>
    /// Extension of the file that the deformations are read from.
    /// </summary>
    public string DeformationFileExtension { get; private set; }

    /// <summary>
    /// Reads the results back from the result files: the forces and reactions from .S6S and the
    /// deformations from their file, which may come from different runs of a two-stage analysis.
    /// </summary>
    public IDictionary<int, LoadCaseResults> ReadResultFiles()
    {
      var results = new Dictionary<int, LoadCaseResults>();
      var deformations = new Dictionary<string, float[]>();
      foreach (string line in File.ReadLines(ResultFile(DeformationFileExtension)))
      {
        string[] f = line.Split(';');
        deformations[string.Join(";", f, 1, 3)] = f.Skip(4).Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
      }
      foreach (string line in File.ReadLines(ResultFile(".S6S")))
      {
        string[] f = line.Split(';');
        int lc = int.Parse(f[1], CultureInfo.InvariantCulture);
        int id = int.Parse(f[2], CultureInfo.InvariantCulture);
        float[] values = f.Skip(4).Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
        if (!results.TryGetValue(lc, out LoadCaseResults caseResults))
        {
          caseResults = new LoadCaseResults();
          results.Add(lc, caseResults);
        }
        if (f[0] == "R")
        {
          caseResults.Reactions[id] = values;
          continue;
        }
        if (!caseResults.Members.TryGetValue(id, out IList<SectionResult> sections))
        {
          sections = new List<SectionResult>();
          caseResults.Members.Add(id, sections);
        }
        deformations.TryGetValue(string.Join(";", f, 1, 3), out float[] deformation);
        sections.Add(new SectionResult { Dx = double.Parse(f[3], CultureInfo.InvariantCulture), Forces = values, Deformations = deformation ?? new float[6] });
      }
      return results;
    }

    private string ResultFile(string extension)
    {
      return Path.ChangeExtension(NameSolverInputFileNoExt, extension);
    }

    private static string Num(double v)
    {
      return v.ToString("R", CultureInfo.InvariantCulture);
    }

    private static XAttribute Point(string name, double[] p)
    {
      return new XAttribute(name, $"{Num(p[0])},{Num(p[1])},{Num(p[2])}");
    }

    public class Bar
    {
      public int MemberId { get; set; }

      public int ElementId { get; set; }

      /// <summary>
      /// Distance of the bar's start from the start of its member.
      /// </summary>
      public double MemberStart { get; set; }

      public double[] Begin { get; set; }

      public double[] End { get; set; }

      public int IdPhysicalType1D { get; set; }

      /// <summary>
      /// Rotational stiffness about y of the hinge at the bar's start: infinity for none, 0 for a free hinge.
      /// </summary>
      public double HingeBeginStiffness { get; set; } = double.PositiveInfinity;

      public double HingeEndStiffness { get; set; } = double.PositiveInfinity;

      /// <summary>
      /// The hinges about z at the bar's start and end: infinity for none, 0 for a free hinge.
      /// </summary>
      public double HingeBeginStiffnessRz { get; set; } = double.PositiveInfinity;

      public double HingeEndStiffnessRz { get; set; } = double.PositiveInfinity;

      public double Length => Math.Sqrt(Math.Pow(End[0] - Begin[0], 2) + Math.Pow(End[1] - Begin[1], 2) + Math.Pow(End[2] - Begin[2], 2));
    }

    public class Support
    {
      public int Id { get; set; }

      public double[] Position { get; set; }

      /// <summary>
      /// Held directions X, Y, Z, RX, RY, RZ.
      /// </summary>
      public bool[] Fixed { get; set; } = new bool[6];

      public double SpringRY { get; set; }
    }

    public class LineLoad
    {
      public int MemberId { get; set; }

      /// <summary>
      /// Start and end of the load as distances from the member's start.
      /// </summary>
      public double From { get; set; }

      public double To { get; set; }

      public double QxBegin { get; set; }

      public double QxEnd { get; set; }

      public double QyBegin { get; set; }

      public double QyEnd { get; set; }

      public double QzBegin { get; set; }

      public double QzEnd { get; set; }
    }

    public class PointLoad
    {
      public int MemberId { get; set; }

      public double Position { get; set; }

      public double Fx { get; set; }

      public double Fy { get; set; }

      public double Fz { get; set; }
    }

    public class LoadCaseLoads
    {
      public int Id { get; set; }

      public List<LineLoad> LineLoads { get; } = new List<LineLoad>();

      public List<PointLoad> PointLoads { get; } = new List<PointLoad>();
    }

    public class SectionResult
    {
      public double Dx { get; set; }

      /// <summary>
      /// N, Vy, Vz, Mx, My, Mz in the bar's axes (x along it; z up, or -X on a bar standing up
      /// along Z): N is positive in tension; Vz at a member's start is the force along z that the
      /// member gets there (V = dM/dx), My is positive where the bottom (-z) is in tension.
      /// </summary>
      public float[] Forces { get; set; }

      /// <summary>
      /// ux, uy, uz, rx, ry, rz in global directions.
      /// </summary>
      public float[] Deformations { get; set; }
    }

    public class LoadCaseResults
    {
      public IDictionary<int, IList<SectionResult>> Members { get; } = new Dictionary<int, IList<SectionResult>>();

      /// <summary>
      /// Rx, Ry, Rz, Mx, My, Mz that each support (by id) gives to the structure.
      /// </summary>
      public IDictionary<int, float[]> Reactions { get; } = new Dictionary<int, float[]>();
    }
  }
}
