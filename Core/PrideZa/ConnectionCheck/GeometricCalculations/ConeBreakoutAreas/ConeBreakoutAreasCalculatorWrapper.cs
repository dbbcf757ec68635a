using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionCheck.CodeSpecificCalculations;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;

namespace PrideZa.ConnectionCheck.GeometricCalculations.ConeBreakoutAreas
{
    /// <summary>
    /// The concrete failure geometry of the anchor grids (EN 1992-4 7.2, as the codes share it):
    /// for each anchor and load case the projected area of the tension cone of its tensioned group
    /// (Ac,N: squares of side 3 hef about the anchors, joined and cut by the block's edges), the
    /// effective embedment (reduced near three or more edges, 7.2.1.4 (8)), the edge distances,
    /// spacings and the tension's eccentricity; the pry-out cone of the whole grid; the shear
    /// breakout cone at each edge the grid's shear heads for (Ac,V of the anchors nearest to it); and
    /// the side-face blow-out at each edge. The code's IConeBreakoutSpecificCheck chooses which of
    /// these are worked out and handed to its anchor calculator.
    /// </summary>
    public class ConeBreakoutAreasCalculatorWrapper
    {
        private const double RowTolerance = 0.001;

        private readonly IList<IOpenAnchorGrid> anchorGrids;
        private readonly ConnectorLoadData connectorLoadData;
        private readonly IDictionary<int, IMatrix44> boltsLCS;
        private readonly IConeBreakoutSpecificCheck coneBreakoutSpecificCheck;

        private readonly Dictionary<int, AnchorGeometry> anchorGeometries = new Dictionary<int, AnchorGeometry>();
        private readonly Dictionary<int, IOpenAnchorGrid> anchorToGrid = new Dictionary<int, IOpenAnchorGrid>();
        private readonly Dictionary<(int AnchorId, int LoadCaseId), AnchorGeometryData> tension = new Dictionary<(int, int), AnchorGeometryData>();
        private readonly Dictionary<IOpenAnchorGrid, AnchorGeometryData> defaults = new Dictionary<IOpenAnchorGrid, AnchorGeometryData>();
        private readonly Dictionary<IOpenAnchorGrid, AnchorGeometryData> shear = new Dictionary<IOpenAnchorGrid, AnchorGeometryData>();
        private readonly Dictionary<(int BlockId, int LoadCaseId), IDictionary<ISegment3D, BlowOutAnchorsData>> blowOut = new Dictionary<(int, int), IDictionary<ISegment3D, BlowOutAnchorsData>>();

        private IConnector currentConnector;
        private int currentLoadCaseId;
        private AnchorGeometryData currentData;

        public ConeBreakoutAreasCalculatorWrapper(IList<IOpenAnchorGrid> anchorGrids, ConnectorLoadData connectorLoadData, IDictionary<int, IMatrix44> boltsLCS, CodeType codeType, IConeBreakoutSpecificCheck coneBreakoutSpecificCheck)
        {
            this.anchorGrids = anchorGrids;
            this.connectorLoadData = connectorLoadData;
            this.boltsLCS = boltsLCS;
            CodeType = codeType;
            this.coneBreakoutSpecificCheck = coneBreakoutSpecificCheck;

            foreach (IOpenAnchorGrid grid in anchorGrids)
            {
                IList<ISegment3D> edges = grid.ConcreteBlock.Geometry.Outline.Segments;
                foreach (IConnector anchor in grid.Fasteners)
                {
                    var geometry = new AnchorGeometry(anchor, grid);
                    geometry.ConcreteBlock = grid.ConcreteBlock;
                    foreach (ISegment3D edge in edges)
                    {
                        geometry.EdgeDistances[edge] = EdgeDistance(grid.ConcreteBlock, edge, geometry.FlattenPositionInGCS);
                    }

                    if (boltsLCS != null && boltsLCS.TryGetValue(anchor.UniqueId, out IMatrix44 lcs))
                    {
                        geometry.SetInternalForces(connectorLoadData.BoltInternalForcesLoadCases, lcs);
                    }

                    anchorGeometries[anchor.UniqueId] = geometry;
                    anchorToGrid[anchor.UniqueId] = grid;
                }
            }
        }

        public CodeType CodeType { get; }

        /// <summary>Works out the geometry the code's checks need.</summary>
        public void ExecuteCalculations()
        {
            coneBreakoutSpecificCheck.ExecuteConeBreakoutChecks(this);
        }

        /// <summary>The geometry of the anchor's concrete checks in the load case, as the code takes it.</summary>
        public AnchorGeometryData GetAnchorGeometryData(IConnector connector, int loadCaseId)
        {
            currentConnector = connector;
            currentLoadCaseId = loadCaseId;
            currentData = new AnchorGeometryData();
            coneBreakoutSpecificCheck.GetAnchorGeometryData(this);
            return currentData;
        }

        /// <summary>The tension cone of each anchor's tensioned group in each load case.</summary>
        public void ExecuteTensionConeGeometricCalculations()
        {
            foreach (int loadCaseId in connectorLoadData.LoadCases.Keys)
            {
                foreach (IOpenAnchorGrid grid in anchorGrids)
                {
                    List<AnchorGeometry> all = grid.Fasteners.Select(a => anchorGeometries[a.UniqueId]).ToList();
                    List<AnchorGeometry> tensioned = all.Where(a => (a.GetInternalForce(loadCaseId)?.N ?? 0.0) > 0.0).ToList();
                    AnchorGeometryData groupData = tensioned.Count > 0 ? TensionCone(grid, tensioned, loadCaseId) : null;
                    foreach (AnchorGeometry anchor in all)
                    {
                        tension[(anchor.Anchor.UniqueId, loadCaseId)] = tensioned.Contains(anchor) ? groupData : TensionCone(grid, new List<AnchorGeometry> { anchor }, loadCaseId);
                    }
                }
            }
        }

        /// <summary>The pry-out cone of each grid: all its anchors, no reduction, no load.</summary>
        public void ExecuteDefaultTensionConeGeometricCalculations()
        {
            foreach (IOpenAnchorGrid grid in anchorGrids)
            {
                List<AnchorGeometry> all = grid.Fasteners.Select(a => anchorGeometries[a.UniqueId]).ToList();
                double heff = all.Max(a => a.Anchor.Length);
                defaults[grid] = new AnchorGeometryData
                {
                    DefaultHeff = heff,
                    DefaultAnc = ProjectedArea(grid.ConcreteBlock, all, 1.5 * heff),
                    DefaultCaMin = all.SelectMany(a => a.EdgeDistances.Values).DefaultIfEmpty(double.MaxValue).Min()
                };
            }
        }

        /// <summary>
        /// The shear breakout cones of each grid: in each load case the grid's shear on the concrete,
        /// and at each edge it heads for, the anchors nearest to that edge and their cone's area.
        /// </summary>
        public void ExecuteShearConeGeometricCalculations()
        {
            foreach (IOpenAnchorGrid grid in anchorGrids)
            {
                IConcreteBlock block = grid.ConcreteBlock;
                IList<ISegment3D> edges = block.Geometry.Outline.Segments;
                List<AnchorGeometry> all = grid.Fasteners.Select(a => anchorGeometries[a.UniqueId]).ToList();
                var gridBatch = new AnchorBatch();
                all.ForEach(gridBatch.AddAnchorGeom);

                var data = new AnchorGeometryData
                {
                    AvcAreas = new Dictionary<int, IDictionary<ISegment3D, IList<ShearBreakoutAreaSegmentAnchorGroup>>>(),
                    CaNorm = new Dictionary<ISegment3D, double>(),
                    CaPerp = new Dictionary<ISegment3D, double>(),
                    CaPerpMax = new Dictionary<ISegment3D, double>(),
                    Spacings = new Dictionary<ISegment3D, double>(),
                    CaReductionsPerLoadCase = new Dictionary<int, IDictionary<ISegment3D, double>>(),
                    CriticalSegmentsLoadCaseIntegralForces = new Dictionary<int, IDictionary<ISegment3D, double>>(),
                    CriticalSegmentsLoadCaseForceAngles = new Dictionary<int, IDictionary<ISegment3D, double>>(),
                    GridLoadCaseIntegralForceEccentricities = new Dictionary<int, IDictionary<ISegment3D, double>>(),
                    IsLoadCaseGridTooDistantFromSegment = new Dictionary<int, IList<ISegment3D>>(),
                    IsCa1Reduced = new Dictionary<ISegment3D, bool>(),
                    ListOfAvcAnchorIDs = new Dictionary<ISegment3D, IList<IList<int>>>()
                };

                var rows = new Dictionary<ISegment3D, List<AnchorGeometry>>();
                for (int i = 0; i < edges.Count; i++)
                {
                    ISegment3D edge = edges[i];
                    double c1 = all.Min(a => a.EdgeDistances[edge]);
                    List<AnchorGeometry> row = all.Where(a => a.EdgeDistances[edge] <= c1 + RowTolerance).ToList();
                    rows[edge] = row;

                    ISegment3D previous = edges[(i + edges.Count - 1) % edges.Count], next = edges[(i + 1) % edges.Count];
                    double c2a = row.Min(a => a.EdgeDistances[previous]);
                    double c2b = row.Min(a => a.EdgeDistances[next]);
                    Vector3D along = EdgeDirection(block, edge);
                    double spacing = row.Max(a => Along(a, along)) - row.Min(a => Along(a, along));

                    data.CaNorm[edge] = c1;
                    data.CaPerp[edge] = Math.Min(c2a, c2b);
                    data.CaPerpMax[edge] = Math.Max(c2a, c2b);
                    data.Spacings[edge] = spacing;
                    data.IsCa1Reduced[edge] = false;
                    data.ListOfAvcAnchorIDs[edge] = new List<IList<int>> { row.Select(a => a.Anchor.UniqueId).ToList() };
                }

                foreach (int loadCaseId in connectorLoadData.LoadCases.Keys)
                {
                    var forces = new Dictionary<ISegment3D, double>();
                    var angles = new Dictionary<ISegment3D, double>();
                    var eccentricities = new Dictionary<ISegment3D, double>();
                    var reductions = new Dictionary<ISegment3D, double>();
                    var areas = new Dictionary<ISegment3D, IList<ShearBreakoutAreaSegmentAnchorGroup>>();

                    Vector3D total = new Vector3D(0, 0, 0);
                    foreach (AnchorGeometry a in all)
                    {
                        if (a.GetInternalShearForceVec(loadCaseId, out Vector3D v))
                        {
                            total += v;
                        }
                    }

                    Vector3D local = block.LCS.TransformToLCS(total);
                    local = new Vector3D(local.DirectionX, local.DirectionY, 0);
                    foreach (ISegment3D edge in edges)
                    {
                        Vector3D normal = OutwardNormal(block, edge);
                        double towardEdge = local | normal;
                        forces[edge] = Math.Max(0.0, towardEdge);
                        angles[edge] = local.Magnitude > 0 ? Math.Acos(Math.Max(-1.0, Math.Min(1.0, towardEdge / local.Magnitude))) : 0.0;
                        reductions[edge] = 0.0;

                        List<AnchorGeometry> row = rows[edge];
                        foreach (AnchorGeometry a in all)
                        {
                            if (!a.ShearForceVectors.TryGetValue(loadCaseId, out IDictionary<ISegment3D, Vector3D> perEdge))
                            {
                                perEdge = new Dictionary<ISegment3D, Vector3D>();
                                a.ShearForceVectors[loadCaseId] = perEdge;
                            }
                            perEdge[edge] = a.GetInternalShearForceVec(loadCaseId, out Vector3D v) ? v : new Vector3D(0, 0, 0);
                        }

                        eccentricities[edge] = ShearEccentricity(all, row, edge, block, loadCaseId);

                        double c1 = data.CaNorm[edge];
                        ISegment3D previous = edges[(edges.IndexOf(edge) + edges.Count - 1) % edges.Count], next = edges[(edges.IndexOf(edge) + 1) % edges.Count];
                        double width = Math.Min(1.5 * c1, row.Min(a => a.EdgeDistances[previous])) + data.Spacings[edge] + Math.Min(1.5 * c1, row.Min(a => a.EdgeDistances[next]));
                        double height = Math.Min(1.5 * c1, block.Depth);
                        var group = new ShearBreakoutAreaSegmentAnchorGroup(gridBatch) { AvcArea = width * height };
                        foreach (AnchorGeometry a in row)
                        {
                            group.Items.Add(new ShearBreakoutAreaItem(a));
                        }
                        areas[edge] = new List<ShearBreakoutAreaSegmentAnchorGroup> { group };
                    }

                    data.CriticalSegmentsLoadCaseIntegralForces[loadCaseId] = forces;
                    data.CriticalSegmentsLoadCaseForceAngles[loadCaseId] = angles;
                    data.GridLoadCaseIntegralForceEccentricities[loadCaseId] = eccentricities;
                    data.CaReductionsPerLoadCase[loadCaseId] = reductions;
                    data.AvcAreas[loadCaseId] = areas;
                    data.IsLoadCaseGridTooDistantFromSegment[loadCaseId] = new List<ISegment3D>();
                }

                shear[grid] = data;
            }
        }

        /// <summary>The side-face blow-out at each edge of each block, in each load case.</summary>
        public void ExecuteBlowoutConeGeometricCalculations()
        {
            foreach (IGrouping<int, IOpenAnchorGrid> blockGrids in anchorGrids.GroupBy(g => g.ConcreteBlock.UniqueId))
            {
                IConcreteBlock block = blockGrids.First().ConcreteBlock;
                List<AnchorGeometry> anchors = blockGrids.SelectMany(g => g.Fasteners).Select(a => anchorGeometries[a.UniqueId]).ToList();
                foreach (int loadCaseId in connectorLoadData.LoadCases.Keys)
                {
                    var tensioned = anchors.Where(a => (a.GetInternalForce(loadCaseId)?.N ?? 0.0) > 0.0).ToList();
                    var calculator = new BlowOutAreaCalculator(tensioned, block, loadCaseId);
                    calculator.CalculateBlowOutAreas();
                    blowOut[(block.UniqueId, loadCaseId)] = calculator.BlowOutAreas;
                }
            }
        }

        public void GetAncValues()
        {
            if (tension.TryGetValue((currentConnector.UniqueId, currentLoadCaseId), out AnchorGeometryData data))
            {
                currentData.CopyFrom((IConeTensionFailureGeometry)data);
            }
        }

        public void GetDefaultValues()
        {
            if (defaults.TryGetValue(anchorToGrid[currentConnector.UniqueId], out AnchorGeometryData data))
            {
                currentData.CopyFrom((IPryoutShearFailureGeometry)data);
            }
        }

        public void GetAvcValues()
        {
            if (shear.TryGetValue(anchorToGrid[currentConnector.UniqueId], out AnchorGeometryData data))
            {
                currentData.CopyFrom((IEdgeShearFailureGeometry)data);
            }
        }

        public void GetBlowOutData()
        {
            currentData.BlowOutAnchorsData = blowOut.TryGetValue((anchorToGrid[currentConnector.UniqueId].ConcreteBlock.UniqueId, currentLoadCaseId), out var data)
                ? data
                : new Dictionary<ISegment3D, BlowOutAnchorsData>();
        }

        public void GetListOfAncAnchorIDs()
        {
            if (tension.TryGetValue((currentConnector.UniqueId, currentLoadCaseId), out AnchorGeometryData data))
            {
                currentData.ListOfAncAnchorIDs = data.ListOfAncAnchorIDs;
            }
        }

        public void GetListOfAvcAnchorIDs()
        {
            if (shear.TryGetValue(anchorToGrid[currentConnector.UniqueId], out AnchorGeometryData data))
            {
                currentData.ListOfAvcAnchorIDs = data.ListOfAvcAnchorIDs;
            }
        }

        /// <summary>
        /// The projected area of the group's tension cone in the block (the union of squares of half
        /// side cr about its anchors, cut by the block's outline).
        /// </summary>
        public static double ProjectedArea(IConcreteBlock block, IList<AnchorGeometry> anchors, double cr)
        {
            List<(double X, double Y)> outline = Outline(block);
            List<double> xs = anchors.SelectMany(a => new[] { a.FlattenPositionInGCS.X - cr, a.FlattenPositionInGCS.X + cr }).Distinct().OrderBy(v => v).ToList();
            List<double> ys = anchors.SelectMany(a => new[] { a.FlattenPositionInGCS.Y - cr, a.FlattenPositionInGCS.Y + cr }).Distinct().OrderBy(v => v).ToList();
            double area = 0.0;
            for (int i = 0; i + 1 < xs.Count; i++)
            {
                for (int j = 0; j + 1 < ys.Count; j++)
                {
                    double mx = (xs[i] + xs[i + 1]) / 2, my = (ys[j] + ys[j + 1]) / 2;
                    if (anchors.Any(a => Math.Abs(a.FlattenPositionInGCS.X - mx) < cr && Math.Abs(a.FlattenPositionInGCS.Y - my) < cr))
                    {
                        area += ClippedArea(outline, xs[i], xs[i + 1], ys[j], ys[j + 1]);
                    }
                }
            }
            return area;
        }

        private AnchorGeometryData TensionCone(IOpenAnchorGrid grid, List<AnchorGeometry> group, int loadCaseId)
        {
            var batch = new AnchorBatch();
            group.ForEach(batch.AddAnchorGeom);
            batch.CalculateIntegralAxialForces(loadCaseId);
            batch.CalculateAnchorsSpacing();
            batch.CalculateTensionForceEccentricity(loadCaseId);

            IList<ISegment3D> edges = grid.ConcreteBlock.Geometry.Outline.Segments;
            List<double> edgeDistances = edges.Select(e => group.Min(a => a.EdgeDistances[e])).ToList();
            double heff = group.Max(a => a.Anchor.Length);
            double reduced = heff;
            List<double> near = edgeDistances.Where(c => c < 1.5 * heff).ToList();
            if (near.Count >= 3)
            {
                // EN 1992-4 7.2.1.4 (8): h'ef = max(cmax / 1.5, smax / 3).
                reduced = Math.Min(heff, Math.Max(near.Max() / 1.5, Math.Max(batch.SxAnc, batch.SyAnc) / 3.0));
            }

            return new AnchorGeometryData
            {
                Heff = reduced,
                HeffReduction = heff - reduced,
                Ft = batch.Ft,
                Anc = ProjectedArea(grid.ConcreteBlock, group, 1.5 * reduced),
                CaMin = edgeDistances.Min(),
                CaMax = edgeDistances.Max(),
                eNx = batch.eNx,
                eNy = batch.eNy,
                cX = batch.cX,
                cY = batch.cY,
                SxAnc = batch.SxAnc,
                SyAnc = batch.SyAnc,
                ListOfAncAnchorIDs = group.Select(a => a.Anchor.UniqueId).ToList()
            };
        }

        private static double ShearEccentricity(List<AnchorGeometry> all, List<AnchorGeometry> row, ISegment3D edge, IConcreteBlock block, int loadCaseId)
        {
            Vector3D along = EdgeDirection(block, edge);
            double sum = 0.0, moment = 0.0;
            foreach (AnchorGeometry a in all)
            {
                if (a.GetInternalShearForceVec(loadCaseId, out Vector3D v))
                {
                    double magnitude = v.Magnitude;
                    sum += magnitude;
                    moment += magnitude * Along(a, along);
                }
            }

            return sum > 0.0 ? Math.Abs(moment / sum - row.Average(a => Along(a, along))) : 0.0;
        }

        private static double Along(AnchorGeometry a, Vector3D direction)
        {
            return a.FlattenPositionInGCS.X * direction.DirectionX + a.FlattenPositionInGCS.Y * direction.DirectionY;
        }

        private static (double X, double Y) Local(IConcreteBlock block, IPoint3D p)
        {
            IPoint3D l = block.LCS.TransformToLCS(p);
            return (l.X, l.Y);
        }

        private static List<(double X, double Y)> Outline(IConcreteBlock block)
        {
            return block.Geometry.Outline.Segments.Select(s => Local(block, s.StartPoint)).ToList();
        }

        private static Vector3D EdgeDirection(IConcreteBlock block, ISegment3D edge)
        {
            var a = Local(block, edge.StartPoint);
            var b = Local(block, edge.EndPoint);
            return new Vector3D(b.X - a.X, b.Y - a.Y, 0).Normalize;
        }

        /// <summary>The edge's normal in the block's plane pointing out of the block.</summary>
        private static Vector3D OutwardNormal(IConcreteBlock block, ISegment3D edge)
        {
            Vector3D d = EdgeDirection(block, edge);
            Vector3D n = new Vector3D(d.DirectionY, -d.DirectionX, 0);
            var a = Local(block, edge.StartPoint);
            List<(double X, double Y)> outline = Outline(block);
            double cx = outline.Average(p => p.X), cy = outline.Average(p => p.Y);
            return ((a.X - cx) * n.DirectionX + (a.Y - cy) * n.DirectionY) >= 0 ? n : -n;
        }

        private static double EdgeDistance(IConcreteBlock block, ISegment3D edge, IPoint3D flatPoint)
        {
            var a = Local(block, edge.StartPoint);
            var b = Local(block, edge.EndPoint);
            double dx = b.X - a.X, dy = b.Y - a.Y, length = Math.Sqrt(dx * dx + dy * dy);
            return length > 0.0 ? Math.Abs(dx * (flatPoint.Y - a.Y) - dy * (flatPoint.X - a.X)) / length : 0.0;
        }

        /// <summary>The area of the polygon inside the rectangle (Sutherland-Hodgman, then the shoelace).</summary>
        private static double ClippedArea(List<(double X, double Y)> polygon, double x0, double x1, double y0, double y1)
        {
            List<(double X, double Y)> p = polygon;
            p = Clip(p, q => q.X - x0, (a, b) => Cut(a, b, (a.X - x0) / (a.X - b.X)));
            p = Clip(p, q => x1 - q.X, (a, b) => Cut(a, b, (x1 - a.X) / (b.X - a.X)));
            p = Clip(p, q => q.Y - y0, (a, b) => Cut(a, b, (a.Y - y0) / (a.Y - b.Y)));
            p = Clip(p, q => y1 - q.Y, (a, b) => Cut(a, b, (y1 - a.Y) / (b.Y - a.Y)));
            double area = 0.0;
            for (int i = 0; i < p.Count; i++)
            {
                var a = p[i];
                var b = p[(i + 1) % p.Count];
                area += a.X * b.Y - b.X * a.Y;
            }
            return Math.Abs(area) / 2.0;
        }

        private static (double X, double Y) Cut((double X, double Y) a, (double X, double Y) b, double t)
        {
            return (a.X + (b.X - a.X) * t, a.Y + (b.Y - a.Y) * t);
        }

        private static List<(double X, double Y)> Clip(List<(double X, double Y)> polygon, Func<(double X, double Y), double> inside, Func<(double X, double Y), (double X, double Y), (double X, double Y)> intersect)
        {
            var result = new List<(double X, double Y)>();
            for (int i = 0; i < polygon.Count; i++)
            {
                var a = polygon[i];
                var b = polygon[(i + 1) % polygon.Count];
                bool aIn = inside(a) >= 0, bIn = inside(b) >= 0;
                if (aIn)
                {
                    result.Add(a);
                }
                if (aIn != bIn)
                {
                    result.Add(intersect(a, b));
                }
            }
            return result;
        }
    }
}
