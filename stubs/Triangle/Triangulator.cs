// Stands in for the Triangle mesh generator, which no registry serves: a planar region given by its
// boundary segments (outline and holes), constrained inner segments and refinement circles is filled
// with points at about the element size and triangulated (Delaunay, Bowyer-Watson); the triangles
// whose centres lie outside the region are dropped. No quality refinement and no exact recovery of
// constrained edges: the boundary and inner segments are divided at the element size so that their
// pieces come out as triangle edges.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Triangle
{
    public static class Triangulator
    {
        /// <summary>
        /// Triangulates the region. x, y: the given points; boundarySegments and innerSegments: pairs
        /// of 0-based point indices; refinements: (x, y, radius, element size) circles where smaller
        /// elements are wanted. The points of the mesh (the given ones first) come back in meshX and
        /// meshY; the result holds three point indices a triangle, counter-clockwise.
        /// </summary>
        public static IList<int[]> Triangulate(IList<double> x, IList<double> y, IList<int> boundarySegments, IList<int> innerSegments, IList<double[]> refinements, double elementSize, out IList<double> meshX, out IList<double> meshY)
        {
            if (elementSize <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(elementSize));
            }

            var px = new List<double>(x);
            var py = new List<double>(y);
            double Size(double cx, double cy)
            {
                double size = elementSize;
                foreach (var r in refinements ?? Array.Empty<double[]>())
                {
                    if (Math.Sqrt(((cx - r[0]) * (cx - r[0])) + ((cy - r[1]) * (cy - r[1]))) <= r[2] && r[3] > 0)
                    {
                        size = Math.Min(size, r[3]);
                    }
                }

                return size;
            }

            var boundary = new List<(double X1, double Y1, double X2, double Y2)>();
            void Divide(IList<int> segments, bool isBoundary)
            {
                for (int i = 0; i + 1 < segments.Count; i += 2)
                {
                    double x1 = x[segments[i]], y1 = y[segments[i]], x2 = x[segments[i + 1]], y2 = y[segments[i + 1]];
                    if (isBoundary)
                    {
                        boundary.Add((x1, y1, x2, y2));
                    }

                    double length = Math.Sqrt(((x2 - x1) * (x2 - x1)) + ((y2 - y1) * (y2 - y1)));
                    int n = (int)Math.Ceiling(length / Math.Min(Size(x1, y1), Size(x2, y2)) - 1e-9);
                    for (int k = 1; k < n; k++)
                    {
                        px.Add(x1 + ((x2 - x1) * k / n));
                        py.Add(y1 + ((y2 - y1) * k / n));
                    }
                }
            }

            Divide(boundarySegments, true);
            Divide(innerSegments ?? Array.Empty<int>(), false);
            bool Inside(double cx, double cy)
            {
                bool inside = false;
                foreach (var s in boundary)
                {
                    if ((s.Y1 > cy) != (s.Y2 > cy) && cx < s.X1 + ((cy - s.Y1) * (s.X2 - s.X1) / (s.Y2 - s.Y1)))
                    {
                        inside = !inside;
                    }
                }

                return inside;
            }

            double DistanceToBoundary(double cx, double cy)
            {
                double d = double.PositiveInfinity;
                foreach (var s in boundary)
                {
                    double dx = s.X2 - s.X1, dy = s.Y2 - s.Y1;
                    double len2 = (dx * dx) + (dy * dy);
                    double t = len2 == 0 ? 0 : Math.Max(0, Math.Min(1, (((cx - s.X1) * dx) + ((cy - s.Y1) * dy)) / len2));
                    d = Math.Min(d, Math.Sqrt(Math.Pow(cx - s.X1 - (t * dx), 2) + Math.Pow(cy - s.Y1 - (t * dy), 2)));
                }

                return d;
            }

            if (boundary.Count > 0)
            {
                double minX = boundary.Min(s => Math.Min(s.X1, s.X2)), maxX = boundary.Max(s => Math.Max(s.X1, s.X2));
                double minY = boundary.Min(s => Math.Min(s.Y1, s.Y2)), maxY = boundary.Max(s => Math.Max(s.Y1, s.Y2));
                double finest = (refinements ?? Array.Empty<double[]>()).Where(r => r[3] > 0).Select(r => r[3]).DefaultIfEmpty(elementSize).Min();
                finest = Math.Min(finest, elementSize);
                double step = finest * Math.Sqrt(3) / 2;
                int row = 0;
                for (double cy = minY + step; cy < maxY; cy += step, row++)
                {
                    for (double cx = minX + (row % 2 == 0 ? finest : finest / 2); cx < maxX; cx += finest)
                    {
                        double size = Size(cx, cy);
                        if (Inside(cx, cy) && DistanceToBoundary(cx, cy) > 0.5 * size && !Near(px, py, cx, cy, 0.85 * size))
                        {
                            px.Add(cx);
                            py.Add(cy);
                        }
                    }
                }
            }

            var triangles = Delaunay(px, py);
            var result = new List<int[]>();
            foreach (var t in triangles)
            {
                double cx = (px[t[0]] + px[t[1]] + px[t[2]]) / 3, cy = (py[t[0]] + py[t[1]] + py[t[2]]) / 3;
                if (boundary.Count == 0 || Inside(cx, cy))
                {
                    result.Add(t);
                }
            }

            meshX = px;
            meshY = py;
            return result;
        }

        private static bool Near(List<double> px, List<double> py, double cx, double cy, double distance)
        {
            for (int i = 0; i < px.Count; i++)
            {
                if (((px[i] - cx) * (px[i] - cx)) + ((py[i] - cy) * (py[i] - cy)) < distance * distance)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>Bowyer-Watson: the Delaunay triangles of the points, counter-clockwise.</summary>
        private static List<int[]> Delaunay(List<double> px, List<double> py)
        {
            int n = px.Count;
            if (n < 3)
            {
                return new List<int[]>();
            }

            double minX = px.Min(), maxX = px.Max(), minY = py.Min(), maxY = py.Max();
            double d = Math.Max(maxX - minX, maxY - minY) * 20 + 1;
            double mx = (minX + maxX) / 2, my = (minY + maxY) / 2;
            var x = new List<double>(px) { mx - d, mx + d, mx };
            var y = new List<double>(py) { my - d, my - d, my + d };
            var tris = new List<int[]> { new[] { n, n + 1, n + 2 } };
            for (int p = 0; p < n; p++)
            {
                var bad = tris.Where(t => InCircle(x, y, t, x[p], y[p])).ToList();
                var edges = new List<(int A, int B)>();
                foreach (var t in bad)
                {
                    for (int e = 0; e < 3; e++)
                    {
                        int a = t[e], b = t[(e + 1) % 3];
                        int shared = edges.FindIndex(q => (q.A == b && q.B == a) || (q.A == a && q.B == b));
                        if (shared >= 0)
                        {
                            edges.RemoveAt(shared);
                        }
                        else
                        {
                            edges.Add((a, b));
                        }
                    }
                }

                tris.RemoveAll(bad.Contains);
                foreach (var e in edges)
                {
                    tris.Add(Ccw(x, y, new[] { e.A, e.B, p }));
                }
            }

            tris.RemoveAll(t => t.Any(i => i >= n));
            tris.RemoveAll(t => Math.Abs(Cross(x, y, t)) < 1e-14 * d * d);
            return tris;
        }

        private static double Cross(List<double> x, List<double> y, int[] t)
        {
            return ((x[t[1]] - x[t[0]]) * (y[t[2]] - y[t[0]])) - ((y[t[1]] - y[t[0]]) * (x[t[2]] - x[t[0]]));
        }

        private static int[] Ccw(List<double> x, List<double> y, int[] t)
        {
            return Cross(x, y, t) < 0 ? new[] { t[0], t[2], t[1] } : t;
        }

        private static bool InCircle(List<double> x, List<double> y, int[] t, double qx, double qy)
        {
            double ax = x[t[0]] - qx, ay = y[t[0]] - qy;
            double bx = x[t[1]] - qx, by = y[t[1]] - qy;
            double cx = x[t[2]] - qx, cy = y[t[2]] - qy;
            double det = (((ax * ax) + (ay * ay)) * ((bx * cy) - (cx * by))) - (((bx * bx) + (by * by)) * ((ax * cy) - (cx * ay))) + (((cx * cx) + (cy * cy)) * ((ax * by) - (bx * ay)));
            return Cross(x, y, t) > 0 ? det > 0 : det < 0;
        }
    }
}
