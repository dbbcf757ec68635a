// Part of the replacement of the K2 solver (see AnalysisModelK2): the linear beam FEM that solves
// the model's bars in the global XZ plane. Each node has ux, uz and the rotation in the XZ plane;
// a hinged bar end gets its own rotation, tied to the node by the hinge's spring, if any.
using System;
using System.Collections.Generic;
using System.Linq;

namespace AnalysisModel
{
  internal sealed class BeamSolver
  {
    private const double NodeTolerance = 1e-6;
    private static readonly double[] GaussPoints = { -Math.Sqrt(0.6), 0.0, Math.Sqrt(0.6) };
    private static readonly double[] GaussWeights = { 5.0 / 9.0, 8.0 / 9.0, 5.0 / 9.0 };

    private readonly AnalysisModelK2 model;
    private readonly List<Node> nodes = new List<Node>();
    private readonly List<SubElement> elements = new List<SubElement>();
    private readonly List<Tuple<int, int, double>> springs = new List<Tuple<int, int, double>>();
    private readonly Dictionary<AnalysisModelK2.Support, Node> supportNodes = new Dictionary<AnalysisModelK2.Support, Node>();
    private readonly HashSet<int> fixedDofs = new HashSet<int>();
    private readonly Dictionary<int, double> supportSprings = new Dictionary<int, double>();
    private int dofCount;
    private double[,] stiffness;
    private double[,] factor;
    private int band;

    public BeamSolver(AnalysisModelK2 model)
    {
      this.model = model;
      BuildMesh();
      Assemble();
    }

    private sealed class Node
    {
      public double X;
      public double Z;
      public int[] Dofs = { -1, -1, -1 };
    }

    private sealed class SubElement
    {
      public AnalysisModelK2.Bar Bar;
      public Node Begin;
      public Node End;
      public int RotationBegin;
      public int RotationEnd;
      public double Start;
      public double Length;
      public double C;
      public double S;
      public double EA;
      public double EI;
      public bool LastOfBar;
      public bool LastOfMember;

      public int[] Dofs => new[] { Begin.Dofs[0], Begin.Dofs[1], RotationBegin, End.Dofs[0], End.Dofs[1], RotationEnd };
    }

    private int NewDof()
    {
      return dofCount++;
    }

    private void UseNode(Node node)
    {
      for (int i = 0; i < 3; i++)
      {
        if (node.Dofs[i] < 0)
        {
          node.Dofs[i] = NewDof();
        }
      }
    }

    private Node FindOrAddNode(double x, double z)
    {
      Node node = nodes.FirstOrDefault(n => Math.Abs(n.X - x) < NodeTolerance && Math.Abs(n.Z - z) < NodeTolerance);
      if (node == null)
      {
        node = new Node { X = x, Z = z };
        nodes.Add(node);
      }
      return node;
    }

    private void BuildMesh()
    {
      int div = Math.Max(1, model.MeshSetupData.BarDiv);
      foreach (AnalysisModelK2.Bar bar in model.Bars)
      {
        PhysicalType1D physical = model.PhysicalTypes1D.FirstOrDefault(p => p.ID == bar.IdPhysicalType1D);
        if (physical == null || physical.AreaCrosssection <= 0 || physical.Iyy <= 0 || physical.E <= 0)
        {
          throw new ArgumentException($"Bar of member {bar.MemberId} has no valid physical type.");
        }
        double dx = bar.End[0] - bar.Begin[0];
        double dz = bar.End[2] - bar.Begin[2];
        double length = Math.Sqrt(dx * dx + dz * dz);
        if (length < NodeTolerance)
        {
          throw new ArgumentException($"Bar of member {bar.MemberId} has no length in the XZ plane.");
        }
        // Result sections at the bar's divisions, and nodes where a support or a point load lies inside the bar.
        var stations = Enumerable.Range(0, div + 1).Select(i => (double)i / div).ToList();
        foreach (AnalysisModelK2.Support support in model.Supports)
        {
          double t = ((support.Position[0] - bar.Begin[0]) * dx + (support.Position[2] - bar.Begin[2]) * dz) / (length * length);
          if (Math.Abs(bar.Begin[0] + t * dx - support.Position[0]) < NodeTolerance && Math.Abs(bar.Begin[2] + t * dz - support.Position[2]) < NodeTolerance)
          {
            stations.Add(t);
          }
        }
        stations.AddRange(model.LoadCases.SelectMany(lc => lc.PointLoads).Where(p => p.MemberId == bar.MemberId).Select(p => (p.Position - bar.MemberStart) / length));
        stations = stations.Where(t => t > 0 && t < 1).Concat(new[] { 0.0, 1.0 }).OrderBy(t => t).ToList();
        stations = stations.Where((t, i) => i == 0 || (t - stations[i - 1]) * length > NodeTolerance).ToList();
        stations[stations.Count - 1] = 1.0;
        int count = stations.Count - 1;
        Node previous = FindOrAddNode(bar.Begin[0], bar.Begin[2]);
        for (int i = 0; i < count; i++)
        {
          double t = stations[i + 1];
          Node next = i == count - 1 ? FindOrAddNode(bar.End[0], bar.End[2]) : new Node { X = bar.Begin[0] + t * dx, Z = bar.Begin[2] + t * dz };
          if (i < count - 1)
          {
            nodes.Add(next);
          }
          UseNode(previous);
          var element = new SubElement
          {
            Bar = bar, Begin = previous, End = next, Start = stations[i] * length, Length = (t - stations[i]) * length,
            C = dx / length, S = dz / length, EA = physical.E * physical.AreaCrosssection, EI = physical.E * physical.Iyy,
            RotationBegin = previous.Dofs[2]
          };
          if (i == 0 && !double.IsPositiveInfinity(bar.HingeBeginStiffness))
          {
            element.RotationBegin = NewDof();
            springs.Add(Tuple.Create(previous.Dofs[2], element.RotationBegin, bar.HingeBeginStiffness));
          }
          UseNode(next);
          element.RotationEnd = next.Dofs[2];
          if (i == count - 1 && !double.IsPositiveInfinity(bar.HingeEndStiffness))
          {
            element.RotationEnd = NewDof();
            springs.Add(Tuple.Create(next.Dofs[2], element.RotationEnd, bar.HingeEndStiffness));
          }
          double barEnd = bar.MemberStart + bar.Length;
          element.LastOfBar = i == count - 1;
          element.LastOfMember = i == count - 1 && !model.Bars.Any(o => o.MemberId == bar.MemberId && Math.Abs(o.MemberStart - barEnd) < NodeTolerance);
          elements.Add(element);
          previous = next;
        }
      }

      foreach (AnalysisModelK2.Support support in model.Supports)
      {
        Node node = nodes.FirstOrDefault(n => Math.Abs(n.X - support.Position[0]) < NodeTolerance && Math.Abs(n.Z - support.Position[2]) < NodeTolerance);
        if (node == null)
        {
          continue;
        }
        supportNodes[support] = node;
        if (support.Fixed[0])
        {
          fixedDofs.Add(node.Dofs[0]);
        }
        if (support.Fixed[2])
        {
          fixedDofs.Add(node.Dofs[1]);
        }
        if (support.Fixed[4])
        {
          fixedDofs.Add(node.Dofs[2]);
        }
        else if (support.SpringRY > 0)
        {
          supportSprings[node.Dofs[2]] = support.SpringRY;
        }
      }
    }

    private static double[,] LocalStiffness(SubElement e)
    {
      double l = e.Length;
      double a = e.EA / l;
      double b = e.EI / (l * l * l);
      var k = new double[6, 6];
      k[0, 0] = k[3, 3] = a;
      k[0, 3] = k[3, 0] = -a;
      double[,] bend =
      {
        { 12 * b, 6 * l * b, -12 * b, 6 * l * b },
        { 6 * l * b, 4 * l * l * b, -6 * l * b, 2 * l * l * b },
        { -12 * b, -6 * l * b, 12 * b, -6 * l * b },
        { 6 * l * b, 2 * l * l * b, -6 * l * b, 4 * l * l * b }
      };
      int[] map = { 1, 2, 4, 5 };
      for (int i = 0; i < 4; i++)
      {
        for (int j = 0; j < 4; j++)
        {
          k[map[i], map[j]] = bend[i, j];
        }
      }
      return k;
    }

    /// <summary>
    /// Rows of global ux, uz, rotation from local u, w, rotation.
    /// </summary>
    private static double[,] Rotation(SubElement e)
    {
      var t = new double[6, 6];
      for (int n = 0; n < 2; n++)
      {
        int o = 3 * n;
        t[o, o] = e.C;
        t[o, o + 1] = -e.S;
        t[o + 1, o] = e.S;
        t[o + 1, o + 1] = e.C;
        t[o + 2, o + 2] = 1;
      }
      return t;
    }

    private static double[,] GlobalStiffness(SubElement e)
    {
      double[,] k = LocalStiffness(e);
      double[,] t = Rotation(e);
      var g = new double[6, 6];
      for (int i = 0; i < 6; i++)
      {
        for (int j = 0; j < 6; j++)
        {
          double sum = 0;
          for (int p = 0; p < 6; p++)
          {
            for (int q = 0; q < 6; q++)
            {
              sum += t[i, p] * k[p, q] * t[j, q];
            }
          }
          g[i, j] = sum;
        }
      }
      return g;
    }

    private void AddStiffness(int i, int j, double value)
    {
      if (j < i)
      {
        (i, j) = (j, i);
      }
      stiffness[i, j - i] += value;
    }

    private void Assemble()
    {
      band = 0;
      foreach (SubElement e in elements)
      {
        int[] d = e.Dofs;
        band = Math.Max(band, d.Max() - d.Min());
      }
      foreach (var s in springs)
      {
        band = Math.Max(band, Math.Abs(s.Item1 - s.Item2));
      }
      stiffness = new double[dofCount, band + 1];
      foreach (SubElement e in elements)
      {
        int[] d = e.Dofs;
        double[,] g = GlobalStiffness(e);
        for (int i = 0; i < 6; i++)
        {
          for (int j = i; j < 6; j++)
          {
            AddStiffness(d[i], d[j], i == j || d[i] != d[j] ? g[i, j] : 2 * g[i, j]);
          }
        }
      }
      foreach (var s in springs)
      {
        AddStiffness(s.Item1, s.Item1, s.Item3);
        AddStiffness(s.Item2, s.Item2, s.Item3);
        AddStiffness(s.Item1, s.Item2, -s.Item3);
      }
      foreach (var s in supportSprings)
      {
        AddStiffness(s.Key, s.Key, s.Value);
      }

      factor = (double[,])stiffness.Clone();
      double largest = 0;
      for (int i = 0; i < dofCount; i++)
      {
        largest = Math.Max(largest, Math.Abs(factor[i, 0]));
      }
      foreach (int r in fixedDofs)
      {
        FixDof(r);
      }
      // Band LDLt elimination; a pivot that vanishes is a direction that nothing holds (an
      // unconnected rotation or the axial movement of a line without a support in X): it is held.
      for (int i = 0; i < dofCount; i++)
      {
        if (Math.Abs(factor[i, 0]) <= 1e-12 * largest)
        {
          FixDof(i);
        }
        double d = factor[i, 0];
        for (int j = 1; j <= band && i + j < dofCount; j++)
        {
          double a = factor[i, j];
          if (a == 0)
          {
            continue;
          }
          double f = a / d;
          for (int k = j; k <= band && i + k < dofCount; k++)
          {
            factor[i + j, k - j] -= f * factor[i, k];
          }
        }
      }
    }

    private void FixDof(int r)
    {
      for (int j = 1; j <= band; j++)
      {
        if (r + j < dofCount)
        {
          factor[r, j] = 0;
        }
        if (r - j >= 0)
        {
          factor[r - j, j] = 0;
        }
      }
      factor[r, 0] = 1;
      fixedDofs.Add(r);
    }

    private double[] SolveSystem(double[] rhs)
    {
      var y = (double[])rhs.Clone();
      foreach (int r in fixedDofs)
      {
        y[r] = 0;
      }
      for (int i = 0; i < dofCount; i++)
      {
        for (int j = 1; j <= band && i + j < dofCount; j++)
        {
          y[i + j] -= factor[i, j] / factor[i, 0] * y[i];
        }
      }
      var x = new double[dofCount];
      for (int i = dofCount - 1; i >= 0; i--)
      {
        double sum = y[i] / factor[i, 0];
        for (int j = 1; j <= band && i + j < dofCount; j++)
        {
          sum -= factor[i, j] / factor[i, 0] * x[i + j];
        }
        x[i] = sum;
      }
      return x;
    }

    /// <summary>
    /// Equivalent local loads (u1, w1, r1, u2, w2, r2) of the loads of a load case on a sub-element.
    /// </summary>
    private static double[] LocalLoads(SubElement e, AnalysisModelK2.LoadCaseLoads lc)
    {
      var f = new double[6];
      double a = e.Bar.MemberStart + e.Start;
      double b = a + e.Length;
      double l = e.Length;
      foreach (AnalysisModelK2.LineLoad load in lc.LineLoads.Where(x => x.MemberId == e.Bar.MemberId))
      {
        double from = Math.Max(a, Math.Min(load.From, load.To));
        double to = Math.Min(b, Math.Max(load.From, load.To));
        if (to - from <= 0)
        {
          continue;
        }
        for (int g = 0; g < 3; g++)
        {
          double s = (from + to) / 2 + GaussPoints[g] * (to - from) / 2;
          double w = GaussWeights[g] * (to - from) / 2;
          double r = load.To == load.From ? 0 : (s - load.From) / (load.To - load.From);
          double qx = load.QxBegin + r * (load.QxEnd - load.QxBegin);
          double qz = load.QzBegin + r * (load.QzEnd - load.QzBegin);
          AddLocal(f, e, (s - a) / l, w * qx, w * qz);
        }
      }
      foreach (AnalysisModelK2.PointLoad load in lc.PointLoads.Where(x => x.MemberId == e.Bar.MemberId))
      {
        bool inside = load.Position >= a - NodeTolerance && (load.Position < b - NodeTolerance || (e.LastOfMember && load.Position <= b + NodeTolerance));
        if (inside)
        {
          AddLocal(f, e, Math.Min(1, Math.Max(0, (load.Position - a) / l)), load.Fx, load.Fz);
        }
      }
      return f;
    }

    private static void AddLocal(double[] f, SubElement e, double xi, double fx, double fz)
    {
      double p = e.C * fx + e.S * fz;
      double q = -e.S * fx + e.C * fz;
      double l = e.Length;
      f[0] += p * (1 - xi);
      f[3] += p * xi;
      f[1] += q * (1 - 3 * xi * xi + 2 * xi * xi * xi);
      f[2] += q * l * (xi - 2 * xi * xi + xi * xi * xi);
      f[4] += q * (3 * xi * xi - 2 * xi * xi * xi);
      f[5] += q * l * (-xi * xi + xi * xi * xi);
    }

    public AnalysisModelK2.LoadCaseResults Solve(AnalysisModelK2.LoadCaseLoads lc)
    {
      var rhs = new double[dofCount];
      var localLoads = new Dictionary<SubElement, double[]>();
      foreach (SubElement e in elements)
      {
        double[] f = LocalLoads(e, lc);
        localLoads[e] = f;
        int[] d = e.Dofs;
        for (int n = 0; n < 2; n++)
        {
          int o = 3 * n;
          rhs[d[o]] += e.C * f[o] - e.S * f[o + 1];
          rhs[d[o + 1]] += e.S * f[o] + e.C * f[o + 1];
          rhs[d[o + 2]] += f[o + 2];
        }
      }
      double[] u = SolveSystem(rhs);

      var results = new AnalysisModelK2.LoadCaseResults();
      foreach (SubElement e in elements)
      {
        int[] d = e.Dofs;
        var local = new double[6];
        for (int n = 0; n < 2; n++)
        {
          int o = 3 * n;
          local[o] = e.C * u[d[o]] + e.S * u[d[o + 1]];
          local[o + 1] = -e.S * u[d[o]] + e.C * u[d[o + 1]];
          local[o + 2] = u[d[o + 2]];
        }
        double[,] k = LocalStiffness(e);
        double[] f = localLoads[e];
        var end = new double[6];
        for (int i = 0; i < 6; i++)
        {
          double sum = -f[i];
          for (int j = 0; j < 6; j++)
          {
            sum += k[i, j] * local[j];
          }
          end[i] = sum;
        }
        if (!results.Members.TryGetValue(e.Bar.MemberId, out IList<AnalysisModelK2.SectionResult> sections))
        {
          sections = new List<AnalysisModelK2.SectionResult>();
          results.Members[e.Bar.MemberId] = sections;
        }
        sections.Add(Section(e.Bar.MemberStart + e.Start, -end[0], end[1], -end[2], u, d[0], d[1], d[2]));
        if (e.LastOfBar)
        {
          sections.Add(Section(e.Bar.MemberStart + e.Bar.Length, end[3], -end[4], end[5], u, d[3], d[4], d[5]));
        }
      }

      foreach (var kvp in supportNodes)
      {
        Node node = kvp.Value;
        var reaction = new double[3];
        for (int i = 0; i < 3; i++)
        {
          int dof = node.Dofs[i];
          if (supportSprings.TryGetValue(dof, out double spring))
          {
            reaction[i] = -spring * u[dof];
          }
          else if (fixedDofs.Contains(dof))
          {
            double sum = -rhs[dof];
            for (int j = Math.Max(0, dof - band); j <= Math.Min(dofCount - 1, dof + band); j++)
            {
              sum += (j >= dof ? stiffness[dof, j - dof] : stiffness[j, dof - j]) * u[j];
            }
            reaction[i] = sum;
          }
        }
        results.Reactions[kvp.Key.Id] = new[] { (float)reaction[0], 0f, (float)reaction[1], 0f, (float)-reaction[2], 0f };
      }
      return results;
    }

    private static AnalysisModelK2.SectionResult Section(double dx, double n, double v, double m, double[] u, int ux, int uz, int r)
    {
      return new AnalysisModelK2.SectionResult
      {
        Dx = dx,
        Forces = new[] { (float)n, 0f, (float)v, 0f, (float)m, 0f },
        Deformations = new[] { (float)u[ux], 0f, (float)u[uz], 0f, (float)-u[r], 0f }
      };
    }
  }
}
