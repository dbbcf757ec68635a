using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using AnalysisModel;
using CI.Geometry3D;
using CI.StructModel;

namespace GALVENO.Results
{
  /// <summary>
  /// The results of the solver's run in the model's folder, a plain stand-in for the solver's own
  /// result files (the solver is not had here). They stand in its status file: the load factors of
  /// its steps in element LoadFactors, separated by spaces, and each other kind of results in an
  /// element named as the kind (ReadItems). A run that wrote none has none.
  /// </summary>
  public class K2Results : IResultsLocation, IGeneralResultsReader
  {
    public IAnalysisModelDescriptor AnalysisModelDescriptorData { get; set; }

    public IResultsSettings ResultSettings { get; set; }

    public double GetLoadFactor(IAnalysisModel analysisModel)
    {
      IList<double> factors = GetLoadFactors(analysisModel);
      return factors.Count > 0 ? factors[factors.Count - 1] : 0.0;
    }

    public IList<double> GetLoadFactors(IAnalysisModel analysisModel)
    {
      string statusFile = analysisModel.NameSolverInputFileNoExt + AnalysisModelK2.SolverErrFileExt;
      if (!File.Exists(statusFile))
      {
        return new List<double>();
      }
      string factors = XElement.Load(statusFile).Element("LoadFactors")?.Value ?? string.Empty;
      return factors.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries)
        .Select(f => double.Parse(f, CultureInfo.InvariantCulture)).ToList();
    }

    public IDictionary<int, IDictionary<int, float[]>> GetBoltForces(IAnalysisModel analysisModel) => ReadItems(analysisModel, "BoltForces");

    /// <summary>Element PlateStrains: Values "equivalent stress, plastic strain" of a shell element's node.</summary>
    public IDictionary<int, IDictionary<int, float[]>> PlateStrains(IAnalysisModel analysisModel) => ReadItems(analysisModel, "PlateStrains");

    /// <summary>Element ContactStresses: Values "contact stress" of a shell element's node.</summary>
    public IDictionary<int, IDictionary<int, float[]>> ContactStresses(IAnalysisModel analysisModel) => ReadItems(analysisModel, "ContactStresses");

    /// <summary>Element Rotations: Id the node, Values "rx ry rz".</summary>
    public IDictionary<int, IDictionary<int, float[]>> NodesRotations(IAnalysisModel analysisModel) => ReadItems(analysisModel, "Rotations");

    /// <summary>Element Reactions: Id the supported node, Values "Fx Fy Fz Mx My Mz".</summary>
    public IDictionary<int, IDictionary<int, float[]>> Reactions(IAnalysisModel analysisModel) => ReadItems(analysisModel, "Reactions");

    public IDictionary<int, IDictionary<int, float[]>> WeldStresses(IAnalysisModel analysisModel) => ReadItems(analysisModel, "WeldStresses");

    public IDictionary<int, IDictionary<int, float[]>> WeldContactStresses(IAnalysisModel analysisModel) => ReadItems(analysisModel, "WeldContactStresses");

    /// <summary>
    /// Element Displacements: an Item per node, Id the node's, Values "dx dy dz". The status file
    /// holds the last step's, which stand for any step.
    /// </summary>
    public IDictionary<int, IPoint3D> NodesDxyzConnection(IAnalysisModel analysisModel, ICollection<int> nodeIds, int step)
    {
      var displacements = new Dictionary<int, IPoint3D>();
      foreach (var node in ReadItems(analysisModel, "Displacements"))
      {
        float[] d = node.Value.Values.First();
        if ((nodeIds == null || nodeIds.Contains(node.Key)) && d.Length >= 3)
        {
          displacements[node.Key] = new Point3D(d[0], d[1], d[2]);
        }
      }
      return displacements;
    }

    /// <summary>
    /// Element WeldForces: an Item per weld and node, Id the weld's, Values "Fx Fy Fz" in global axes.
    /// </summary>
    public void GetWeldValueGCS(IAnalysisModel analysisModel, IDictionary<int, IDictionary<int, float[]>> weldValues)
    {
      foreach (var weld in ReadItems(analysisModel, "WeldForces"))
      {
        weldValues[weld.Key] = weld.Value;
      }
    }

    /// <summary>
    /// The results of one kind in the status file: its element, named as the kind, holds an Item
    /// per value set, with the Id of the analysis element it belongs to, the Node it stands at (0
    /// where it stands at none) and its Values separated by spaces, by Id and Node.
    /// </summary>
    private static IDictionary<int, IDictionary<int, float[]>> ReadItems(IAnalysisModel analysisModel, string kind)
    {
      var items = new Dictionary<int, IDictionary<int, float[]>>();
      string statusFile = analysisModel.NameSolverInputFileNoExt + AnalysisModelK2.SolverErrFileExt;
      XElement element = File.Exists(statusFile) ? XElement.Load(statusFile).Element(kind) : null;
      if (element == null)
      {
        return items;
      }
      foreach (XElement item in element.Elements("Item"))
      {
        int id = (int)item.Attribute("Id");
        int node = (int?)item.Attribute("Node") ?? 0;
        if (!items.TryGetValue(id, out IDictionary<int, float[]> nodes))
        {
          items[id] = nodes = new Dictionary<int, float[]>();
        }
        nodes[node] = ((string)item.Attribute("Values") ?? string.Empty).Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries)
          .Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
      }
      return items;
    }
  }
}
