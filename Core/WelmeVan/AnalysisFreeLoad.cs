// The distribution of loads that stand anywhere on a plate's mesh to the mesh's nodes, which the analysis
// model's creation uses to tie a point or a line to the shell elements under it (the weights of an
// interpolation element), in WelmeVan. The loads are spread by the
// elements' own shape functions (linear triangles, bilinear quadrilaterals).
using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using CI.DataModel;
using CI.Geometry3D;

namespace WelmeVan
{
  /// <summary>
  /// Spreads point and line loads, given in the plane of a region's mesh (its LCS), to the mesh's nodes.
  /// </summary>
  public class AnalysisFreeLoad
  {
    private const double InsideTolerance = 1e-9;

    private readonly Dictionary<int, IPoint3D> nodes = new Dictionary<int, IPoint3D>();

    private readonly List<int[]> elements = new List<int[]>();

    /// <summary>The corners of each element, in the order of its ids, looked up once.</summary>
    private readonly List<IPoint3D[]> corners = new List<IPoint3D[]>();

    private readonly Dictionary<int, double>[] loads = { new Dictionary<int, double>(), new Dictionary<int, double>(), new Dictionary<int, double>() };

    private int errNum;

    /// <param name="regionNodes">The mesh's nodes in the region's system, with their ids.</param>
    /// <param name="elements">The mesh's triangles and quadrilaterals.</param>
    /// <param name="dimension">The mesh is plane (2).</param>
    public AnalysisFreeLoad(IList<IPoint3D> regionNodes, IList<IFemElement2D> elements, int dimension = 2)
    {
      foreach (IPoint3D node in regionNodes)
      {
        nodes[node.Id] = node;
      }

      foreach (IFemElement2D element in elements)
      {
        int[] ids = element.IsQuad4 ? new[] { element.IdNode0, element.IdNode1, element.IdNode2, element.IdNode3 } : new[] { element.IdNode0, element.IdNode1, element.IdNode2 };
        if (ids.Any(id => !nodes.ContainsKey(id)))
        {
          errNum = 1;
          continue;
        }
        this.elements.Add(ids);
        corners.Add(ids.Select(id => nodes[id]).ToArray());
      }

      if (this.elements.Count == 0)
      {
        errNum = 2;
      }
    }

    /// <summary>0 when every element's nodes are known and there are elements.</summary>
    public int GetErrNum() => errNum;

    public void ReleaseMem()
    {
      nodes.Clear();
      elements.Clear();
      corners.Clear();
      foreach (var l in loads)
      {
        l.Clear();
      }
    }

    /// <summary>Forgets the loads in the direction (0 x, 1 y, 2 z).</summary>
    public void ResetAll(int direction = 2)
    {
      loads[direction].Clear();
    }

    /// <summary>Spreads a force at the point to the nodes of the element it stands on; false when it stands on none.</summary>
    public bool AddPointLoad(IPoint3D point, double value, int direction = 2)
    {
      for (int e = 0; e < elements.Count; e++)
      {
        int[] ids = elements[e];
        double[] shape = ShapeFunctions(corners[e], point.X, point.Y);
        if (shape != null)
        {
          for (int i = 0; i < ids.Length; i++)
          {
            loads[direction].TryGetValue(ids[i], out double v);
            loads[direction][ids[i]] = v + (shape[i] * value);
          }
          return true;
        }
      }
      return false;
    }

    /// <summary>Spreads a line load running linearly from value1 at point1 to value2 at point2 (force per length).</summary>
    public void AddLineLoad(IPoint3D point1, IPoint3D point2, double value1, double value2, int direction = 2)
    {
      double length = Math.Sqrt(Math.Pow(point2.X - point1.X, 2) + Math.Pow(point2.Y - point1.Y, 2));
      const int pieces = 200;
      for (int i = 0; i < pieces; i++)
      {
        double t = (i + 0.5) / pieces;
        var at = new Point3D(point1.X + (t * (point2.X - point1.X)), point1.Y + (t * (point2.Y - point1.Y)), 0);
        AddPointLoad(at, (value1 + (t * (value2 - value1))) * length / pieces, direction);
      }
    }

    /// <summary>The nodes' shares of the loads in the direction, those of at least 0.001.</summary>
    public IList<ForceInNode> GetAnalysedLoad(EAnalysedComponent component) => GetAnalysedLoad((int)component, 0.001);

    /// <summary>The nodes' shares of the loads in the direction, those of at least the tolerance.</summary>
    public IList<ForceInNode> GetAnalysedLoad(int direction, double tolerance)
    {
      var result = new List<ForceInNode>();
      foreach (KeyValuePair<int, double> load in loads[direction].OrderBy(l => l.Key))
      {
        if (Math.Abs(load.Value) < tolerance)
        {
          continue;
        }
        var force = new ForceInNode { ID = result.Count + 1, IdNode = load.Key };
        if (direction == 0)
        {
          force.ForceX = load.Value;
        }
        else if (direction == 1)
        {
          force.ForceY = load.Value;
        }
        else
        {
          force.ForceZ = load.Value;
        }
        result.Add(force);
      }
      return result;
    }

    /// <summary>The element's shape functions at the point, or null when the point is not on the element.</summary>
    private static double[] ShapeFunctions(IPoint3D[] p, double x, double y)
    {
      if (p.Length == 3)
      {
        double det = ((p[1].X - p[0].X) * (p[2].Y - p[0].Y)) - ((p[2].X - p[0].X) * (p[1].Y - p[0].Y));
        if (Math.Abs(det) < 1e-20)
        {
          return null;
        }
        double l1 = (((p[1].X - x) * (p[2].Y - y)) - ((p[2].X - x) * (p[1].Y - y))) / det;
        double l2 = (((p[2].X - x) * (p[0].Y - y)) - ((p[0].X - x) * (p[2].Y - y))) / det;
        double l3 = 1.0 - l1 - l2;
        return l1 >= -InsideTolerance && l2 >= -InsideTolerance && l3 >= -InsideTolerance ? new[] { l1, l2, l3 } : null;
      }

      // Bilinear quadrilateral: the natural coordinates (xi, eta) by Newton's method.
      double xi = 0, eta = 0;
      for (int it = 0; it < 30; it++)
      {
        double[] n = Bilinear(xi, eta);
        double fx = -x, fy = -y;
        for (int i = 0; i < 4; i++)
        {
          fx += n[i] * p[i].X;
          fy += n[i] * p[i].Y;
        }
        double dxdxi = 0.25 * ((-(1 - eta) * p[0].X) + ((1 - eta) * p[1].X) + ((1 + eta) * p[2].X) - ((1 + eta) * p[3].X));
        double dydxi = 0.25 * ((-(1 - eta) * p[0].Y) + ((1 - eta) * p[1].Y) + ((1 + eta) * p[2].Y) - ((1 + eta) * p[3].Y));
        double dxdeta = 0.25 * ((-(1 - xi) * p[0].X) - ((1 + xi) * p[1].X) + ((1 + xi) * p[2].X) + ((1 - xi) * p[3].X));
        double dydeta = 0.25 * ((-(1 - xi) * p[0].Y) - ((1 + xi) * p[1].Y) + ((1 + xi) * p[2].Y) + ((1 - xi) * p[3].Y));
        double det = (dxdxi * dydeta) - (dxdeta * dydxi);
        if (Math.Abs(det) < 1e-20)
        {
          return null;
        }
        double dxi = ((dydeta * fx) - (dxdeta * fy)) / det;
        double deta = ((-dydxi * fx) + (dxdxi * fy)) / det;
        xi -= dxi;
        eta -= deta;
        if (Math.Abs(dxi) + Math.Abs(deta) < 1e-12)
        {
          break;
        }
      }
      const double limit = 1.0 + 1e-7;
      return Math.Abs(xi) <= limit && Math.Abs(eta) <= limit ? Bilinear(xi, eta) : null;
    }

    private static double[] Bilinear(double xi, double eta)
    {
      return new[] { 0.25 * (1 - xi) * (1 - eta), 0.25 * (1 + xi) * (1 - eta), 0.25 * (1 + xi) * (1 + eta), 0.25 * (1 - xi) * (1 + eta) };
    }
  }
}
