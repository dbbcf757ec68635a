// Part of the replacement of the K2 solver (see AnalysisModelK2): the linear beam FEM that solves
// the model's bars in the axes the model uses. A model whose bars and loads lie in one plane of the
// global axes is solved as a plane frame in it (the two translations in the plane and the rotation
// about its normal); one whose loads all act along the normal of its plane as a grid (that
// translation and the two rotations in the plane); any other model in all six directions. The
// supports hold what their flags hold in those directions, and a model that nothing holds in one
// of them (a mechanism) is refused, not changed. A hinged bar end keeps its own rotation about the
// bar's y axis, tied to the node by the hinge's spring, if any.
using System;
using System.Collections.Generic;
using System.Linq;

namespace AnalysisModel
{
  internal sealed class BeamSolver
  {
    private const double NodeTolerance = 1e-6;
    private const double DirectionTolerance = 1e-9;
    private static readonly double[] GaussPoints = { -Math.Sqrt(0.6), 0.0, Math.Sqrt(0.6) };
    private static readonly double[] GaussWeights = { 5.0 / 9.0, 8.0 / 9.0, 5.0 / 9.0 };
    private static readonly string[] DirectionNames = { "X", "Y", "Z", "RX", "RY", "RZ" };

    private readonly AnalysisModelK2 model;
    private readonly List<Node> nodes = new List<Node>();
    private readonly List<SubElement> elements = new List<SubElement>();
    private readonly Dictionary<AnalysisModelK2.Support, Node> supportNodes = new Dictionary<AnalysisModelK2.Support, Node>();
    private readonly HashSet<int> fixedDofs = new HashSet<int>();
    private readonly Dictionary<int, double> supportSprings = new Dictionary<int, double>();
    private readonly bool[] active = new bool[6];
    private int dofCount;
    private double[,] stiffness;
    private double[,] factor;
    private int band;

    public BeamSolver(AnalysisModelK2 model)
    {
      this.model = model;
      BuildMesh();
      ChooseDirections();
      NumberDofs();
      Assemble();
    }

    private sealed class Node
    {
      public double[] P;
      public int[] Dofs = { -1, -1, -1, -1, -1, -1 };
    }

    private sealed class SubElement
    {
      public AnalysisModelK2.Bar Bar;
      public Node Begin;
      public Node End;
      public double Start;
      public double Length;
      /// <summary>Rows: the local x, y and z axes in global coordinates.</summary>
      public double[,] R;
      public double EA;
      public double GJ;
      public double EIy;
      public double EIz;
      /// <summary>
      /// Spring of the hinge on ry and rz at the begin and on ry and rz at the end (the part's
      /// values 4, 5, 10 and 11): infinity for none, 0 for a free hinge.
      /// </summary>
      public double[] Hinges = { double.PositiveInfinity, double.PositiveInfinity, double.PositiveInfinity, double.PositiveInfinity };
      public bool LastOfBar;
      public bool LastOfMember;

      public int[] Dofs => Begin.Dofs.Concat(End.Dofs).ToArray();
    }

    private Node FindOrAddNode(double[] p)
    {
      Node node = nodes.FirstOrDefault(n => Distance(n.P, p) < NodeTolerance);
      if (node == null)
      {
        node = new Node { P = p };
        nodes.Add(node);
      }
      return node;
    }

    private static double Distance(double[] a, double[] b)
    {
      return Math.Sqrt(Math.Pow(a[0] - b[0], 2) + Math.Pow(a[1] - b[1], 2) + Math.Pow(a[2] - b[2], 2));
    }

    private static double Dot(double[] a, double[] b) => a[0] * b[0] + a[1] * b[1] + a[2] * b[2];

    private static double[] Cross(double[] a, double[] b) => new[] { a[1] * b[2] - a[2] * b[1], a[2] * b[0] - a[0] * b[2], a[0] * b[1] - a[1] * b[0] };

    private static double[] Scale(double[] a, double f) => new[] { a[0] * f, a[1] * f, a[2] * f };

    private static double[] Minus(double[] a, double[] b) => new[] { a[0] - b[0], a[1] - b[1], a[2] - b[2] };

    private static double Norm(double[] a) => Math.Sqrt(Dot(a, a));

    /// <summary>
    /// Local axes of a bar: x along it; z square to it, up for a bar that does not stand
    /// vertically, and for a vertical bar such that y is global Y (z is then -X on a bar going up).
    /// </summary>
    private static double[,] Axes(double[] x)
    {
      double[] z;
      double[] y;
      if (Math.Abs(x[2]) > 1 - DirectionTolerance)
      {
        y = new[] { 0.0, 1.0, 0.0 };
        z = Cross(x, y);
      }
      else
      {
        z = Minus(new[] { 0.0, 0.0, 1.0 }, Scale(x, x[2]));
        z = Scale(z, 1 / Norm(z));
        y = Cross(z, x);
      }
      return new[,] { { x[0], x[1], x[2] }, { y[0], y[1], y[2] }, { z[0], z[1], z[2] } };
    }

    private void BuildMesh()
    {
      if (model.Bars.Count == 0)
      {
        throw new ArgumentException("The model has no bars.");
      }
      int div = Math.Max(1, model.MeshSetupData.BarDiv);
      foreach (AnalysisModelK2.Bar bar in model.Bars)
      {
        PhysicalType1D physical = model.PhysicalTypes1D.FirstOrDefault(p => p.ID == bar.IdPhysicalType1D);
        if (physical == null || physical.AreaCrosssection <= 0 || physical.Iyy <= 0 || physical.E <= 0)
        {
          throw new ArgumentException($"Bar of member {bar.MemberId} has no valid physical type.");
        }
        double[] d = Minus(bar.End, bar.Begin);
        double length = Norm(d);
        if (length < NodeTolerance)
        {
          throw new ArgumentException($"Bar of member {bar.MemberId} has no length.");
        }
        double[,] axes = Axes(Scale(d, 1 / length));
        // Result sections at the bar's divisions, and nodes where a support or a point load lies inside the bar.
        var stations = Enumerable.Range(0, div + 1).Select(i => (double)i / div).ToList();
        foreach (AnalysisModelK2.Support support in model.Supports)
        {
          double t = Dot(Minus(support.Position, bar.Begin), d) / (length * length);
          if (Distance(Minus(bar.Begin, Scale(d, -t)), support.Position) < NodeTolerance)
          {
            stations.Add(t);
          }
        }
        stations.AddRange(model.LoadCases.SelectMany(lc => lc.PointLoads).Where(p => p.MemberId == bar.MemberId).Select(p => (p.Position - bar.MemberStart) / length));
        stations = stations.Where(t => t > 0 && t < 1).Concat(new[] { 0.0, 1.0 }).OrderBy(t => t).ToList();
        stations = stations.Where((t, i) => i == 0 || (t - stations[i - 1]) * length > NodeTolerance).ToList();
        stations[stations.Count - 1] = 1.0;
        int count = stations.Count - 1;
        Node previous = FindOrAddNode(bar.Begin);
        double barEnd = bar.MemberStart + bar.Length;
        for (int i = 0; i < count; i++)
        {
          double t = stations[i + 1];
          Node next;
          if (i == count - 1)
          {
            next = FindOrAddNode(bar.End);
          }
          else
          {
            next = new Node { P = Minus(bar.Begin, Scale(d, -t)) };
            nodes.Add(next);
          }
          elements.Add(new SubElement
          {
            Bar = bar, Begin = previous, End = next, Start = stations[i] * length, Length = (t - stations[i]) * length, R = axes,
            EA = physical.E * physical.AreaCrosssection, GJ = physical.E / 2.6 * physical.Ixx, EIy = physical.E * physical.Iyy, EIz = physical.E * physical.Izz,
            Hinges = new[]
            {
              i == 0 ? bar.HingeBeginStiffness : double.PositiveInfinity, i == 0 ? bar.HingeBeginStiffnessRz : double.PositiveInfinity,
              i == count - 1 ? bar.HingeEndStiffness : double.PositiveInfinity, i == count - 1 ? bar.HingeEndStiffnessRz : double.PositiveInfinity
            },
            LastOfBar = i == count - 1,
            LastOfMember = i == count - 1 && !model.Bars.Any(o => o.MemberId == bar.MemberId && Math.Abs(o.MemberStart - barEnd) < NodeTolerance)
          });
          previous = next;
        }
      }

      foreach (AnalysisModelK2.Support support in model.Supports)
      {
        Node node = nodes.FirstOrDefault(n => Distance(n.P, support.Position) < NodeTolerance);
        if (node != null)
        {
          supportNodes[support] = node;
        }
      }
    }

    /// <summary>
    /// The loads of every load case as global force vectors.
    /// </summary>
    private IEnumerable<double[]> LoadVectors()
    {
      foreach (AnalysisModelK2.LoadCaseLoads lc in model.LoadCases)
      {
        foreach (AnalysisModelK2.LineLoad load in lc.LineLoads)
        {
          yield return new[] { load.QxBegin, load.QyBegin, load.QzBegin };
          yield return new[] { load.QxEnd, load.QyEnd, load.QzEnd };
        }
        foreach (AnalysisModelK2.PointLoad load in lc.PointLoads)
        {
          yield return new[] { load.Fx, load.Fy, load.Fz };
        }
      }
    }

    /// <summary>
    /// The directions of the analysis: a plane frame in the global plane that holds the bars and
    /// the loads, a grid when the loads act along the normal of the bars' plane, else all six.
    /// </summary>
    private void ChooseDirections()
    {
      var loads = LoadVectors().Where(l => Norm(l) > 0).ToList();
      var basis = new List<double[]>();
      double[] origin = nodes[0].P;
      foreach (Node node in nodes)
      {
        double[] w = Minus(node.P, origin);
        foreach (double[] b in basis)
        {
          w = Minus(w, Scale(b, Dot(w, b)));
        }
        if (Norm(w) > NodeTolerance && basis.Count < 3)
        {
          basis.Add(Scale(w, 1 / Norm(w)));
        }
      }
      double[] normal = null;
      if (basis.Count == 1)
      {
        // A line lies in the plane of its bar and the loads across it.
        double[] across = loads.Select(l => Minus(l, Scale(basis[0], Dot(l, basis[0])))).FirstOrDefault(w => Norm(w) > NodeTolerance);
        normal = across != null ? Cross(basis[0], Scale(across, 1 / Norm(across)))
          : new[] { new[] { 0.0, 1.0, 0.0 }, new[] { 1.0, 0.0, 0.0 }, new[] { 0.0, 0.0, 1.0 } }.FirstOrDefault(a => Math.Abs(Dot(a, basis[0])) < DirectionTolerance);
      }
      else if (basis.Count == 2)
      {
        normal = Cross(basis[0], basis[1]);
      }
      int axis = normal == null ? -1 : Enumerable.Range(0, 3).FirstOrDefault(k => Math.Abs(Math.Abs(normal[k] / Norm(normal)) - 1) < DirectionTolerance, -1);
      if (axis < 0)
      {
        for (int i = 0; i < 6; i++)
        {
          active[i] = true;
        }
        return;
      }
      bool inPlane = loads.All(l => Math.Abs(l[axis]) <= DirectionTolerance * Norm(l));
      bool alongNormal = !inPlane && loads.All(l => Math.Abs(l[axis]) >= (1 - DirectionTolerance) * Norm(l));
      for (int i = 0; i < 3; i++)
      {
        active[i] = inPlane ? i != axis : alongNormal ? i == axis : true;
        active[i + 3] = inPlane ? i == axis : alongNormal ? i != axis : true;
      }
    }

    private void NumberDofs()
    {
      foreach (Node node in nodes)
      {
        for (int i = 0; i < 6; i++)
        {
          node.Dofs[i] = active[i] ? dofCount++ : -1;
        }
      }
      foreach (var kvp in supportNodes)
      {
        AnalysisModelK2.Support support = kvp.Key;
        for (int i = 0; i < 6; i++)
        {
          int dof = kvp.Value.Dofs[i];
          if (dof < 0)
          {
            continue;
          }
          if (support.Fixed[i])
          {
            fixedDofs.Add(dof);
          }
          else if (i == 4 && support.SpringRY > 0)
          {
            supportSprings[dof] = support.SpringRY;
          }
        }
      }
    }

    /// <summary>
    /// Stiffness of the bar part in its axes: u, v, w, rx, ry, rz at its begin and at its end.
    /// </summary>
    private static double[,] LocalStiffness(SubElement e)
    {
      double l = e.Length;
      var k = new double[12, 12];
      void Pair(int a, int b, double s)
      {
        k[a, a] += s;
        k[b, b] += s;
        k[a, b] -= s;
        k[b, a] -= s;
      }
      Pair(0, 6, e.EA / l);
      Pair(3, 9, e.GJ / l);
      void Bending(int[] map, double ei, double sign)
      {
        double b = ei / (l * l * l);
        double[,] m =
        {
          { 12, sign * 6 * l, -12, sign * 6 * l },
          { sign * 6 * l, 4 * l * l, -sign * 6 * l, 2 * l * l },
          { -12, -sign * 6 * l, 12, -sign * 6 * l },
          { sign * 6 * l, 2 * l * l, -sign * 6 * l, 4 * l * l }
        };
        for (int i = 0; i < 4; i++)
        {
          for (int j = 0; j < 4; j++)
          {
            k[map[i], map[j]] += b * m[i, j];
          }
        }
      }
      Bending(new[] { 1, 5, 7, 11 }, e.EIz, 1);
      Bending(new[] { 2, 4, 8, 10 }, e.EIy, -1);
      return k;
    }

    /// <summary>
    /// Equivalent local loads of the loads of a load case on a bar part.
    /// </summary>
    private static double[] LocalLoads(SubElement e, AnalysisModelK2.LoadCaseLoads lc)
    {
      var f = new double[12];
      double a = e.Bar.MemberStart + e.Start;
      double b = a + e.Length;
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
          AddLocal(f, e, (s - a) / e.Length, new[]
          {
            w * (load.QxBegin + r * (load.QxEnd - load.QxBegin)),
            w * (load.QyBegin + r * (load.QyEnd - load.QyBegin)),
            w * (load.QzBegin + r * (load.QzEnd - load.QzBegin))
          });
        }
      }
      foreach (AnalysisModelK2.PointLoad load in lc.PointLoads.Where(x => x.MemberId == e.Bar.MemberId))
      {
        bool inside = load.Position >= a - NodeTolerance && (load.Position < b - NodeTolerance || (e.LastOfMember && load.Position <= b + NodeTolerance));
        if (inside)
        {
          AddLocal(f, e, Math.Min(1, Math.Max(0, (load.Position - a) / e.Length)), new[] { load.Fx, load.Fy, load.Fz });
        }
      }
      return f;
    }

    private static void AddLocal(double[] f, SubElement e, double xi, double[] force)
    {
      double p = e.R[0, 0] * force[0] + e.R[0, 1] * force[1] + e.R[0, 2] * force[2];
      double qy = e.R[1, 0] * force[0] + e.R[1, 1] * force[1] + e.R[1, 2] * force[2];
      double qz = e.R[2, 0] * force[0] + e.R[2, 1] * force[1] + e.R[2, 2] * force[2];
      double l = e.Length;
      double n1 = 1 - 3 * xi * xi + 2 * xi * xi * xi, n2 = l * (xi - 2 * xi * xi + xi * xi * xi);
      double n3 = 3 * xi * xi - 2 * xi * xi * xi, n4 = l * (-xi * xi + xi * xi * xi);
      f[0] += p * (1 - xi);
      f[6] += p * xi;
      f[1] += qy * n1;
      f[5] += qy * n2;
      f[7] += qy * n3;
      f[11] += qy * n4;
      f[2] += qz * n1;
      f[4] -= qz * n2;
      f[8] += qz * n3;
      f[10] -= qz * n4;
    }

    private static readonly int[] HingedValues = { 4, 5, 10, 11 };

    /// <summary>
    /// The hinged ends' own rotations (the part's values 12 to 15, for its values 4, 5, 10 and 11)
    /// with the springs that tie them to the nodes: the full stiffness and load of the part.
    /// </summary>
    private static (double[,] k, double[] f) WithHinges(SubElement e, double[] loads)
    {
      double[,] local = LocalStiffness(e);
      int[] map = Enumerable.Range(0, 12).ToArray();
      for (int h = 0; h < 4; h++)
      {
        if (!double.IsPositiveInfinity(e.Hinges[h]))
        {
          map[HingedValues[h]] = 12 + h;
        }
      }
      var k = new double[16, 16];
      var f = new double[16];
      for (int i = 0; i < 12; i++)
      {
        f[map[i]] += loads[i];
        for (int j = 0; j < 12; j++)
        {
          k[map[i], map[j]] += local[i, j];
        }
      }
      for (int h = 0; h < 4; h++)
      {
        int node = HingedValues[h], own = 12 + h;
        if (map[node] == own)
        {
          k[node, node] += e.Hinges[h];
          k[own, own] += e.Hinges[h];
          k[node, own] -= e.Hinges[h];
          k[own, node] -= e.Hinges[h];
        }
        else
        {
          k[own, own] = 1;
        }
      }
      return (k, f);
    }

    private static double[,] Invert(double[,] a)
    {
      int n = a.GetLength(0);
      var m = (double[,])a.Clone();
      var inv = new double[n, n];
      for (int i = 0; i < n; i++)
      {
        inv[i, i] = 1;
      }
      for (int c = 0; c < n; c++)
      {
        int pivot = Enumerable.Range(c, n - c).OrderByDescending(r => Math.Abs(m[r, c])).First();
        for (int j = 0; j < n; j++)
        {
          (m[c, j], m[pivot, j]) = (m[pivot, j], m[c, j]);
          (inv[c, j], inv[pivot, j]) = (inv[pivot, j], inv[c, j]);
        }
        double d = m[c, c];
        for (int j = 0; j < n; j++)
        {
          m[c, j] /= d;
          inv[c, j] /= d;
        }
        for (int r = 0; r < n; r++)
        {
          if (r != c && m[r, c] != 0)
          {
            double f = m[r, c];
            for (int j = 0; j < n; j++)
            {
              m[r, j] -= f * m[c, j];
              inv[r, j] -= f * inv[c, j];
            }
          }
        }
      }
      return inv;
    }

    /// <summary>
    /// Stiffness and load of the part on its 12 node values, the hinged ends' rotations condensed out.
    /// </summary>
    private static (double[,] k, double[] f, double[,] kbbInv) Condensed(SubElement e, double[] loads)
    {
      var (k, f) = WithHinges(e, loads);
      var kbb = new double[4, 4];
      for (int p = 0; p < 4; p++)
      {
        for (int q = 0; q < 4; q++)
        {
          kbb[p, q] = k[12 + p, 12 + q];
        }
      }
      double[,] inv = Invert(kbb);
      var kc = new double[12, 12];
      var fc = new double[12];
      for (int i = 0; i < 12; i++)
      {
        double fi = f[i];
        for (int p = 0; p < 4; p++)
        {
          for (int q = 0; q < 4; q++)
          {
            fi -= k[i, 12 + p] * inv[p, q] * f[12 + q];
          }
        }
        fc[i] = fi;
        for (int j = 0; j < 12; j++)
        {
          double s = k[i, j];
          for (int p = 0; p < 4; p++)
          {
            for (int q = 0; q < 4; q++)
            {
              s -= k[i, 12 + p] * inv[p, q] * k[12 + q, j];
            }
          }
          kc[i, j] = s;
        }
      }
      return (kc, fc, inv);
    }

    /// <summary>Global value g (of 12) from local values: each node's triples turned by the axes.</summary>
    private static double[] ToGlobal(SubElement e, double[] local)
    {
      var g = new double[12];
      for (int b = 0; b < 12; b += 3)
      {
        for (int i = 0; i < 3; i++)
        {
          g[b + i] = e.R[0, i] * local[b] + e.R[1, i] * local[b + 1] + e.R[2, i] * local[b + 2];
        }
      }
      return g;
    }

    private static double[] ToLocal(SubElement e, double[] global)
    {
      var l = new double[12];
      for (int b = 0; b < 12; b += 3)
      {
        for (int i = 0; i < 3; i++)
        {
          l[b + i] = e.R[i, 0] * global[b] + e.R[i, 1] * global[b + 1] + e.R[i, 2] * global[b + 2];
        }
      }
      return l;
    }

    private static double[,] GlobalStiffness(SubElement e, double[,] local)
    {
      var g = new double[12, 12];
      var column = new double[12];
      var rows = new double[12][];
      for (int j = 0; j < 12; j++)
      {
        for (int i = 0; i < 12; i++)
        {
          column[i] = local[i, j];
        }
        rows[j] = ToGlobal(e, column);
      }
      // rows[j] holds the column j of T^T K; the same turn over the other index gives T^T K T.
      for (int i = 0; i < 12; i++)
      {
        var row = new double[12];
        for (int j = 0; j < 12; j++)
        {
          row[j] = rows[j][i];
        }
        double[] turned = ToGlobal(e, row);
        for (int j = 0; j < 12; j++)
        {
          g[i, j] = turned[j];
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
        int[] d = e.Dofs.Where(x => x >= 0).ToArray();
        band = Math.Max(band, d.Max() - d.Min());
      }
      stiffness = new double[dofCount, band + 1];
      foreach (SubElement e in elements)
      {
        int[] d = e.Dofs;
        double[,] g = GlobalStiffness(e, Condensed(e, new double[12]).k);
        for (int i = 0; i < 12; i++)
        {
          for (int j = 0; j < 12; j++)
          {
            if (d[i] >= 0 && d[j] >= d[i])
            {
              AddStiffness(d[i], d[j], g[i, j]);
            }
          }
        }
      }
      foreach (var s in supportSprings)
      {
        AddStiffness(s.Key, s.Key, s.Value);
      }

      factor = (double[,])stiffness.Clone();
      foreach (int r in fixedDofs)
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
      }
      // Band LDLt elimination; a pivot that vanishes against its own stiffness is a direction that
      // nothing holds.
      for (int i = 0; i < dofCount; i++)
      {
        double d = factor[i, 0];
        if (!fixedDofs.Contains(i) && Math.Abs(d) <= 1e-10 * Math.Abs(stiffness[i, 0]))
        {
          throw new InvalidOperationException(Mechanism(i));
        }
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

    private string Mechanism(int dof)
    {
      Node node = nodes.First(n => n.Dofs.Contains(dof));
      int direction = Array.IndexOf(node.Dofs, dof);
      return $"The model is a mechanism: nothing holds the node at ({string.Join(", ", node.P.Select(v => Math.Round(v, 6)))}) in {DirectionNames[direction]}.";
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

    public AnalysisModelK2.LoadCaseResults Solve(AnalysisModelK2.LoadCaseLoads lc)
    {
      var rhs = new double[dofCount];
      var localLoads = new Dictionary<SubElement, double[]>();
      foreach (SubElement e in elements)
      {
        double[] f = LocalLoads(e, lc);
        localLoads[e] = f;
        double[] g = ToGlobal(e, Condensed(e, f).f);
        int[] d = e.Dofs;
        for (int i = 0; i < 12; i++)
        {
          if (d[i] >= 0)
          {
            rhs[d[i]] += g[i];
          }
        }
      }
      double[] u = SolveSystem(rhs);
      double Value(int dof) => dof >= 0 ? u[dof] : 0;

      var results = new AnalysisModelK2.LoadCaseResults();
      foreach (SubElement e in elements)
      {
        int[] d = e.Dofs;
        double[] local = ToLocal(e, d.Select(Value).ToArray());
        var (k, f) = WithHinges(e, localLoads[e]);
        var (_, _, inv) = Condensed(e, localLoads[e]);
        // The hinged ends' own rotations from the node values, and the part's end forces from them.
        double[] ends = (double[])local.Clone();
        for (int p = 0; p < 4; p++)
        {
          double own = 0;
          for (int q = 0; q < 4; q++)
          {
            double r = f[12 + q];
            for (int j = 0; j < 12; j++)
            {
              r -= k[12 + q, j] * local[j];
            }
            own += inv[p, q] * r;
          }
          if (!double.IsPositiveInfinity(e.Hinges[p]))
          {
            ends[HingedValues[p]] = own;
          }
        }
        double[,] stiff = LocalStiffness(e);
        var end = new double[12];
        for (int i = 0; i < 12; i++)
        {
          double sum = -localLoads[e][i];
          for (int j = 0; j < 12; j++)
          {
            sum += stiff[i, j] * ends[j];
          }
          end[i] = sum;
        }
        if (!results.Members.TryGetValue(e.Bar.MemberId, out IList<AnalysisModelK2.SectionResult> sections))
        {
          sections = new List<AnalysisModelK2.SectionResult>();
          results.Members[e.Bar.MemberId] = sections;
        }
        sections.Add(Section(e.Bar.MemberStart + e.Start, new[] { -end[0], end[1], end[2], -end[3], end[4], -end[5] }, e.Begin, Value));
        if (e.LastOfBar)
        {
          sections.Add(Section(e.Bar.MemberStart + e.Bar.Length, new[] { end[6], -end[7], -end[8], end[9], -end[10], end[11] }, e.End, Value));
        }
      }

      foreach (var kvp in supportNodes)
      {
        var reaction = new float[6];
        for (int i = 0; i < 6; i++)
        {
          int dof = kvp.Value.Dofs[i];
          if (dof < 0)
          {
            continue;
          }
          if (supportSprings.TryGetValue(dof, out double spring))
          {
            reaction[i] = (float)(-spring * u[dof]);
          }
          else if (fixedDofs.Contains(dof))
          {
            double sum = -rhs[dof];
            for (int j = Math.Max(0, dof - band); j <= Math.Min(dofCount - 1, dof + band); j++)
            {
              sum += (j >= dof ? stiffness[dof, j - dof] : stiffness[j, dof - j]) * u[j];
            }
            reaction[i] = (float)sum;
          }
        }
        results.Reactions[kvp.Key.Id] = reaction;
      }
      return results;
    }

    private static AnalysisModelK2.SectionResult Section(double dx, double[] forces, Node node, Func<int, double> value)
    {
      return new AnalysisModelK2.SectionResult
      {
        Dx = dx,
        Forces = forces.Select(v => (float)v).ToArray(),
        Deformations = node.Dofs.Select(dof => (float)value(dof)).ToArray()
      };
    }
  }
}
