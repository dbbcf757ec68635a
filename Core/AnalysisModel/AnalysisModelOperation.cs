using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CI.Geometry3D;
using CI.StructModel.Libraries.CrossSection;

namespace AnalysisModel
{
  /// <summary>
  /// Operations on a connection's analysis model as the analysis dispatch builds it: the 1D elements'
  /// principal directions, the rods' keys, the nodes of a group of elements and the removal of free nodes.
  /// </summary>
  public static class AnalysisModelOperation
  {
    /// <summary>
    /// Sets the element's principal direction: the system's y axis (else the element's direction), turned
    /// about the element's axis by the section's principal-axes angle where the principal axes are asked for.
    /// </summary>
    public static void SetPrincipleDirrection(IFemElement1D element, IMatrix44 lcs = null, ICrossSection crossSection = null, bool principalAxes = true)
    {
      Vector3D y = lcs != null ? lcs.AxisY : new Vector3D(element.DirectionX, element.DirectionY, element.DirectionZ);
      double alpha = principalAxes && crossSection?.CssCharact != null ? crossSection.CssCharact.Alpha : 0.0;
      if (lcs != null && alpha != 0.0)
      {
        y = (lcs.AxisY * System.Math.Cos(alpha)) + (lcs.AxisZ * System.Math.Sin(alpha));
      }

      element.DirectionXPrinciple = y.DirectionX;
      element.DirectionYPrinciple = y.DirectionY;
      element.DirectionZPrinciple = y.DirectionZ;
    }

    /// <summary>The key of a rod member's elements in MapStructuralElem1D, apart from the members' own elements.</summary>
    public static int StructRodId(int memberId)
    {
      return -memberId;
    }

    /// <summary>The nodes of the elements, each once.</summary>
    public static IList<IPoint3D> MemberNodes(IEnumerable<IFemElement2D> elements, IAnalysisModel analysisModel)
    {
      var nodes = new List<IPoint3D>();
      foreach (int id in elements.SelectMany(e => e.Nodes).Distinct())
      {
        if (analysisModel.MapedNodes.TryGetValue(id, out IPoint3D node) || (node = analysisModel.Nodes.FirstOrDefault(n => n.Id == id)) != null)
        {
          nodes.Add(node);
        }
      }

      return nodes;
    }

    /// <summary>Removes the nodes that no element, rigid or interpolation link, constraint, spring, load or reference names.</summary>
    public static void RemFreeNodes(IAnalysisModel analysisModel, CancellationToken cancellationToken)
    {
      var used = new HashSet<int>();
      foreach (IFemElement1D element in analysisModel.FemElements1D.Concat(analysisModel.CBushs))
      {
        used.Add(element.IdBeginNode);
        used.Add(element.IdEndNode);
      }

      used.UnionWith(analysisModel.FemElements2D.SelectMany(e => e.Nodes));
      foreach (ICGap gap in analysisModel.CGaps)
      {
        used.Add(gap.IdBeginNode);
        used.Add(gap.IdEndNode);
      }

      foreach (IRbe3 rbe in analysisModel.Rbes3)
      {
        used.Add(rbe.GridNode);
        used.UnionWith(rbe.GridNodes);
      }

      used.UnionWith(analysisModel.Mpcs.OfType<Mpc>().SelectMany(m => m.Terms.Select(t => t.Node)));
      used.UnionWith(analysisModel.SinglePointsConstraint.Select(s => s.IdNode));
      used.UnionWith(analysisModel.Springs.SelectMany(s => new[] { s.IdNode1, s.IdNode2 }));
      used.UnionWith(analysisModel.LoadCases.SelectMany(l => l.ForcesInNode.Select(f => f.IdNode).Concat(l.MomentsInNode.Select(m => m.IdNode))));
      used.UnionWith(analysisModel.MapBeamReferenceNode.Values.Select(n => n.Id));
      used.UnionWith(analysisModel.MapPinElementNodes.Values.SelectMany(n => new[] { n.Item1?.Id ?? 0, n.Item2?.Id ?? 0 }));
      if (analysisModel is AnalysisModelK2 model)
      {
        foreach (Rbe2 rbe in model.Rbes.Concat(model.RbesWeld))
        {
          used.Add(rbe.GridNode);
          used.UnionWith(rbe.GridNodes);
        }

        used.UnionWith(model.CBconds.SelectMany(c => new[] { c.GC }.Concat(c.Edges.SelectMany(e => new[] { e.GE1, e.GE2 }))));
      }
      cancellationToken.ThrowIfCancellationRequested();
      for (int i = analysisModel.Nodes.Count - 1; i >= 0; i--)
      {
        if (!used.Contains(analysisModel.Nodes[i].Id))
        {
          analysisModel.Nodes.RemoveAt(i);
        }
      }
    }
  }
}
