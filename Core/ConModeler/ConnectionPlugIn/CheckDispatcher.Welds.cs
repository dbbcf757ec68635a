using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using AnalysisModelCreatorConnection;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.Results;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The checks' results that are read after the checks: the stresses along the welds, the centres of
    /// tension and compression on the concrete blocks and the anchors' system.
    /// </summary>
    public partial class CheckDispatcher
    {
        /// <summary>
        /// The contact stress beside the connection's welds in the case whose results the analysis model
        /// points at, by the weld's analysis id and node (values as IGeneralResultsReader.WeldContactStresses).
        /// </summary>
        public static IDictionary<int, IDictionary<int, float[]>> ReadWeldStresses(IConItemFEM conItemFem, IConnectionModel connectionModel)
        {
            return ConnectionWelds(StressesReader(conItemFem).WeldContactStresses(conItemFem.AnalysisModel), connectionModel);
        }

        /// <summary>
        /// The stresses on the throats of the connection's welds in the case whose results the analysis
        /// model points at, by the weld's analysis id and node (values as IGeneralResultsReader.WeldStresses).
        /// </summary>
        public static IDictionary<int, IDictionary<int, float[]>> ReadWeldCriteria(IConItemFEM conItemFem, IConnectionModel connectionModel)
        {
            return ConnectionWelds(StressesReader(conItemFem).WeldStresses(conItemFem.AnalysisModel), connectionModel);
        }

        /// <summary>
        /// Sets the stresses along one weld (its analysis id) into the result, node by node in order along
        /// the weld: sigma_perp, tau_perp, tau_par, the contact stress beside it (0 where it has none) and
        /// the equivalent stress sqrt(sigma_perp^2 + 3 (tau_perp^2 + tau_par^2)).
        /// </summary>
        public static void SetWeldStresses(WeldCheckResData weldCheckResData, IConItemFEM conItemFem, int weldId, IDictionary<int, float[]> weldAna, IDictionary<int, float[]> weldContAna)
        {
            var nodes = new Dictionary<int, float[]>();
            foreach (int node in AlongWeld(weldAna.Keys, conItemFem.AnalysisModel.MapedNodes))
            {
                float[] stress = weldAna[node];
                float contact = weldContAna.TryGetValue(node, out float[] sigma) && sigma.Length > 0 ? sigma[0] : 0f;
                float equivalent = (float)Math.Sqrt(stress[0] * stress[0] + 3.0 * (stress[1] * stress[1] + stress[2] * stress[2]));
                nodes.Add(node, new[] { stress[0], stress[1], stress[2], contact, equivalent });
            }
            weldCheckResData.ForcesAllItems[weldId] = nodes;
        }

        /// <summary>
        /// Adds the welds' stresses of one result to those of another; a weld both hold gets the nodes it lacks.
        /// </summary>
        public static void Append(IDictionary<int, IDictionary<int, float[]>> forcesAllItems, IDictionary<int, IDictionary<int, float[]>> forcesItem)
        {
            foreach (var weld in forcesItem)
            {
                if (!forcesAllItems.TryGetValue(weld.Key, out IDictionary<int, float[]> nodes))
                {
                    forcesAllItems.Add(weld.Key, nodes = new Dictionary<int, float[]>());
                }
                foreach (var node in weld.Value.Where(n => !nodes.ContainsKey(n.Key)))
                {
                    nodes.Add(node.Key, node.Value);
                }
            }
        }

        /// <summary>
        /// The plate of the block's anchor grids that bears on the block; null where none does.
        /// </summary>
        public static IPlate BasePlateBlock(IConcreteBlock concreteBlock, IList<IAnchorGrid> anchorGrids)
        {
            return anchorGrids.Where(g => g.ConcreteBlock == null || g.ConcreteBlock.UniqueId == concreteBlock.UniqueId)
                .Select(AnalysisModelCreatorOperations.AnchorBasePlateFoundation).FirstOrDefault(p => p != null);
        }

        /// <summary>
        /// The centre of the anchors' tension on the top of the block (its LCS): the anchors' positions
        /// weighted by their tensile forces; null where no anchor pulls.
        /// </summary>
        public static IPoint3D CenterTension(IList<IAnchorGrid> anchorGrids, IDictionary<int, BoltCheckResData> boltsAnchor, IMatrix44 lcs)
        {
            return AnchorsCenter(anchorGrids, boltsAnchor, lcs, r => Math.Max(r.BoltTensionForce, 0.0));
        }

        /// <summary>
        /// The centre of the compression of the anchors in compression on the top of the block (its LCS):
        /// their positions weighted by their forces; null where none presses.
        /// </summary>
        public static IPoint3D CenterCompression(IList<IAnchorGrid> anchorGrids, IDictionary<int, BoltCheckResData> boltsAnchorCompression, IMatrix44 lcs)
        {
            return AnchorsCenter(anchorGrids, boltsAnchorCompression, lcs, r => Math.Abs(r.BoltTensionForce));
        }

        /// <summary>
        /// The centre of the base plates' contact stress on the foundation in the case whose results the
        /// analysis model points at, put on the top of the block (its LCS): the centres of the elements that
        /// bear on the foundation under each plate, weighted by their mean contact stress times their area;
        /// null where nothing presses.
        /// </summary>
        public static IPoint3D CenterCompression(IList<IPlate> basePlates, IMatrix44 lcs, IAnalysisModel analysisModel)
        {
            IDictionary<int, IDictionary<int, float[]>> stresses = new K2Results().ContactStresses(analysisModel);
            double force = 0.0, x = 0.0, y = 0.0, z = 0.0;
            foreach (IPlate plate in basePlates)
            {
                IList<int> members = analysisModel.MapSubsoil.TryGetValue(plate.UniqueId, out IList<int> subsoil) ? subsoil : new[] { plate.UniqueId };
                foreach (IFemElement2D element in members.SelectMany(m => analysisModel.MapStructuralElem2D.TryGetValue(m, out IList<IFemElement2D> elements) ? elements : new List<IFemElement2D>()))
                {
                    IList<IPoint3D> corners = element.Nodes.Where(analysisModel.MapedNodes.ContainsKey).Select(n => analysisModel.MapedNodes[n]).ToList();
                    double pressure = stresses.TryGetValue(element.ID, out IDictionary<int, float[]> nodes) ? nodes.Values.Where(v => v.Length > 0).Select(v => (double)v[0]).DefaultIfEmpty(0.0).Average() : 0.0;
                    if (corners.Count < 3 || pressure <= 0)
                    {
                        continue;
                    }
                    double area = element.Area > 0 ? element.Area : GeomOperation.GetNormal(corners).Magnitude / 2.0;
                    double f = pressure * area;
                    force += f;
                    x += f * corners.Average(c => c.X);
                    y += f * corners.Average(c => c.Y);
                    z += f * corners.Average(c => c.Z);
                }
            }
            return force > 0 ? OnBlock(lcs, new Point3D(x / force, y / force, z / force)) : null;
        }

        /// <summary>
        /// The centre of gravity of the base plates' effective areas, given in the plane of the base plate
        /// whose LCS is given; null where they have no area.
        /// </summary>
        public static IPoint3D AeffCenterGravity(IDictionary<int, IRegion2D> effAreaOfBasePlates, IMatrix44 lcs)
        {
            double area = 0.0, sx = 0.0, sy = 0.0;
            foreach (IRegion2D region in effAreaOfBasePlates.Values.Where(r => r?.Outline != null))
            {
                foreach (IPolyLine2D outline in region.Openings.Prepend(region.Outline))
                {
                    var points = PolyLine2D.GetPoints(outline);
                    double a = 0.0, mx = 0.0, my = 0.0;
                    for (int i = 0; i < points.Count; i++)
                    {
                        var (x0, y0) = points[i];
                        var (x1, y1) = points[(i + 1) % points.Count];
                        double cross = x0 * y1 - x1 * y0;
                        a += cross / 2.0;
                        mx += (x0 + x1) * cross / 6.0;
                        my += (y0 + y1) * cross / 6.0;
                    }
                    // The outline adds its area and the openings take theirs away, whichever way they run.
                    double sign = (a < 0 ? -1.0 : 1.0) * (outline == region.Outline ? 1.0 : -1.0);
                    area += sign * a;
                    sx += sign * mx;
                    sy += sign * my;
                }
            }
            return area > 0 ? lcs.TransformToGCS(new Point3D(sx / area, sy / area, 0.0)) : null;
        }

        /// <summary>
        /// Marks the results of the connection's anchors as anchors, and whether they take the base plate's
        /// shear: not where a shear lug or the friction of the plate on the block (its shear springs in the
        /// analysis model) takes it.
        /// </summary>
        public static void SetAnchorSystem(IDictionary<int, BoltCheckResData> boltsAnchor, IConnectionModel connectionModel, IAnalysisModel analysisModel)
        {
            foreach (IAnchorGrid grid in AnalysisModelCreatorOperations.GetBasePlateAnchorings(connectionModel))
            {
                IPlate basePlate = AnalysisModelCreatorOperations.AnchorBasePlate(grid);
                bool shearByPlate = grid.ShearForceTransfer == ShearForceTransferMethods.ShearLug
                    || basePlate != null && analysisModel != null && analysisModel.MapShearSprings.ContainsKey(basePlate.UniqueId);
                foreach (IConnector anchor in grid.Connectors)
                {
                    if (boltsAnchor.TryGetValue(anchor.UniqueId, out BoltCheckResData result))
                    {
                        result.Anchor = true;
                        result.AnchorShear = !shearByPlate;
                    }
                }
            }
        }

        private static IGeneralResultsReader StressesReader(IConItemFEM conItemFem)
        {
            IGeneralResultsReader reader = conItemFem.ResultManagerFEM.GetReader(TypeResults.StressesOnNode);
            reader.ResultSettings = conItemFem.ResultsData.ResultsSettings;
            return reader;
        }

        /// <summary>The results of the connection's welds only, both sides of each.</summary>
        private static IDictionary<int, IDictionary<int, float[]>> ConnectionWelds(IDictionary<int, IDictionary<int, float[]>> results, IConnectionModel connectionModel)
        {
            var ids = new HashSet<int>(connectionModel.Welds.Values.Where(w => w != null)
                .SelectMany(w => new[] { AnalysisModelCreatorOperations.GetProperWeldPlateId(w, false), AnalysisModelCreatorOperations.GetProperWeldPlateId(w, true) }));
            return results.Where(r => ids.Contains(r.Key)).ToDictionary(r => r.Key, r => r.Value);
        }

        /// <summary>
        /// The weld's nodes in order along it: from the node farthest from their centre, each next the
        /// nearest of the rest; nodes the model does not place come last.
        /// </summary>
        private static IEnumerable<int> AlongWeld(IEnumerable<int> nodes, IDictionary<int, IPoint3D> points)
        {
            var placed = nodes.Where(points.ContainsKey).ToList();
            if (placed.Count > 0)
            {
                var centre = new Point3D(placed.Average(n => points[n].X), placed.Average(n => points[n].Y), placed.Average(n => points[n].Z));
                int current = placed.OrderByDescending(n => GeomOperation.Distance(points[n], centre)).First();
                while (placed.Remove(current))
                {
                    yield return current;
                    if (placed.Count > 0)
                    {
                        int from = current;
                        current = placed.OrderBy(n => GeomOperation.Distance(points[n], points[from])).First();
                    }
                }
            }
            foreach (int node in nodes.Where(n => !points.ContainsKey(n)))
            {
                yield return node;
            }
        }

        private static IPoint3D AnchorsCenter(IList<IAnchorGrid> anchorGrids, IDictionary<int, BoltCheckResData> anchors, IMatrix44 lcs, Func<BoltCheckResData, double> force)
        {
            double total = 0.0, x = 0.0, y = 0.0;
            foreach (IConnector anchor in anchorGrids.SelectMany(g => g.Connectors))
            {
                double f = anchors.TryGetValue(anchor.UniqueId, out BoltCheckResData result) ? force(result) : 0.0;
                total += f;
                x += f * anchor.PositionInGrid.X;
                y += f * anchor.PositionInGrid.Y;
            }
            return total > 0 ? lcs.TransformToGCS(new Point3D(x / total, y / total, 0.0)) : null;
        }

        /// <summary>The point put on the top of the block, along the block's normal.</summary>
        private static IPoint3D OnBlock(IMatrix44 lcs, IPoint3D point)
        {
            IPoint3D local = lcs.TransformToLCS(point);
            return lcs.TransformToGCS(new Point3D(local.X, local.Y, 0.0));
        }
    }
}
