using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes;
using CI;
using CI.Analysis;
using CI.Common;
using CI.Connections.Data.AutoDesign;
using CI.Connections.Data.Detailing;
using CI.DataModel;
using CI.Geometry2D.Shapes;
using CI.Geometry2D.Shapes.Steel;
using CI.Geometry3D;
using CI.StructModel;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.Material.ECEN;
using SyneLin.ConnectionCalculator;
using SyneLin.ConnectionCalculator.Helpers;
using PrideZa.ConnectionCheck.Detailing;
using PrideZa.ConnectionCheck.Detailing.Data;
using PrideZa.ConnectionCheck.GeometryCalculations;
using WeldCheckResDataExt = PrideZa.ConnectionBasicTypes.WeldCheckResDataExt;
using CI.StructModel.Libraries.Material.American;

namespace PrideZa.ConnectionCheck
{
    public static class CalculatorUtil
    {
        public static IList<double> CalculateMomentForces(BoltInternalForcesShearPlanes allForces)
        {
            // Gives one in-plane moment resultant per shear plane, in the order of the shear
            // planes. For example, My = 3 and Mz = 4 give 5.
            return allForces.Select(e => Math.Sqrt(Math.Pow(e.My, 2) + Math.Pow(e.Mz, 2))).ToList();
        }

        /// <summary>
        /// Each dictionary entry must hold at least six rows, and rows 0 and 5 must each hold at
        /// least six values; the moment is taken from values 4 and 5 of both rows. Results follow
        /// the dictionary's enumeration order, not its keys.
        /// </summary>
        public static IList<double> CalculateAbsMaxPinBendingMoment(IDictionary<int, float[][]> allForces)
        {
            IList<double> results = new List<double>();
            for (int i = 0; i < allForces.Count; i++)
            {
                // ElementAt on Values walks the collection from the start on every pass, so the
                // loop is quadratic in the number of entries.
                float[][] data = allForces.Values.ElementAt(i);
                float[] start = data[0];
                float[] end = data[5];
                double momentStart = Math.Sqrt(Math.Pow(start[4], 2) + Math.Pow(start[5], 2));
                double momentEnd = Math.Sqrt(Math.Pow(end[4], 2) + Math.Pow(end[5], 2));
                // Only the larger of the two end moments is kept. For example, end moments of 3
                // and 5 give 5.
                results.Add(Math.Max(momentStart, momentEnd));
            }
            return results;
        }

        public static IList<double> CalculateShearForces(BoltInternalForcesShearPlanes allForces)
        {
            // Gives one shear resultant per shear plane, in the same order as the planes.
            return allForces.Select(e => Math.Sqrt(Math.Pow(e.Qy, 2) + Math.Pow(e.Qz, 2))).ToList();
        }

        /// <summary>
        /// Tension is read from the first shear plane only. The method throws on null or empty
        /// input instead of returning zero.
        /// </summary>
        public static double GetTensionForce(BoltInternalForcesShearPlanes allForces)
        {
            if (allForces != null && allForces.Any())
            {
                return allForces.First().N;
            }
            throw new InvalidOperationException("GetTensionForce - no forces available.");
        }

        /// <summary>
        /// The list must not be empty. An empty list makes FirstOrDefault return null, and the
        /// resultant helper then dereferences it.
        /// </summary>
        public static IList<double> CalculateBearForces(IList<IInternalForce> allBoltForces)
        {
            IList<double> results = new List<double>();

            // Velikost kontaktni síly mezi prvním spojovacím a prvním spojovaným prvkem
            results.Add(CalculateShearForceResultant(allBoltForces.FirstOrDefault()));

            // Pokud mám více spojovaných prvků, velikost kontaktní síly vypočítám jako rozdíl
            // posouvajících sil mezi dvěma prvky
            if (allBoltForces.Count > 1)
            {
                for (int i = 0; i < allBoltForces.Count - 1; i++)
                {
                    var a = allBoltForces[i];
                    var b = allBoltForces[i + 1];

                    double forceZ = a.Qz - b.Qz;
                    double forceY = a.Qy - b.Qy;

                    double res = CalculateShearForceResultant(new InternalForce(0, forceY, forceZ, 0, 0, 0));
                    results.Add(res);
                }
            }

            // Velikost kontaktní síly mezi posledním spojovaným prvkem a spojovacím
            results.Add(CalculateShearForceResultant(allBoltForces.LastOrDefault()));

            return results;
        }

        public static double NormalizeUnityCheck(double maxUnityCheck)
        {
            // For example, 2.5e9 becomes 2.5.
            return maxUnityCheck / 1e9;
        }
        /// <summary>
        /// Calculates resultant of internal forces Qz and Qy.
        /// </summary>
        /// <param name="force">internal force</param>
        /// <returns>shear resultant</returns>
        private static double CalculateShearForceResultant(IInternalForce force)
        {
            double forceZ = force.Qz;
            double forceY = force.Qy;
            return Math.Sqrt((forceZ * forceZ) + (forceY * forceY));
        }

        /// <summary>
        /// Returns Connectors unique id with reference to PlatyMap, every connector has diffrent reference
        /// </summary>
        /// <param name="grids">grids</param>
        /// <returns>List of connected parts for the connectors</returns>
        public static IDictionary<int, IList<IOpenConnectorGridPart>> GetConnectedPlates(IEnumerable<IOpenGrid> grids)
        {
            IDictionary<int, IList<IOpenConnectorGridPart>> parts = new Dictionary<int, IList<IOpenConnectorGridPart>>();
            foreach (var grid in grids)
            {
                IList<IOpenConnectorGridPart> actParts = new List<IOpenConnectorGridPart>();
                for (int i = 0; i < grid.ConnectedParts.Count; i++)
                {
                    actParts.Add(grid.ConnectedParts[i]);
                }
                foreach (var connector in grid.Fasteners)
                {
                    // A UniqueId that appears in two grids makes Dictionary.Add throw. Fastener
                    // ids must be unique across all grids.
                    parts.Add(connector.UniqueId, actParts);
                }
            }
            return parts;
        }

        public static void CalculateIntegralForces(IInternalForce integralForce, AnchorCheckResDataExt ctx)
        {
            // The stored normal force is always the magnitude, so -12 becomes 12.
            ctx.IntegralNormalForce = integralForce.N < 0 ? Math.Abs(integralForce.N) : integralForce.N;
            // Only the in-plane shear resultant is kept. The moments of the integral force are
            // ignored.
            ctx.IntegralShearForce = Math.Sqrt(Math.Pow(integralForce.Qy, 2) + Math.Pow(integralForce.Qz, 2));
        }

        public static IDictionary<IOpenAnchorGrid, IConcreteBlock> BasePlatesConcreteBlocks(IConnectorData connectorData)
        {
            IDictionary<IOpenAnchorGrid, IConcreteBlock> dict = new Dictionary<IOpenAnchorGrid, IConcreteBlock>();
            foreach (IOpenAnchorGrid anchorGrid in connectorData.AnchorGrids)
            {
                // Grids without a concrete block are left out, so callers must not expect every
                // anchor grid to be a key.
                if (anchorGrid.ConcreteBlock != null)
                {
                    dict.Add(anchorGrid, anchorGrid.ConcreteBlock);
                }
            }
            return dict;
        }

        public static IDictionary<int, IOpenConnectorGrid> ConnectorsGrids(IEnumerable<IOpenConnectorGrid> grids)
        {
            IDictionary<int, IOpenConnectorGrid> grid = new Dictionary<int, IOpenConnectorGrid>();
            foreach (var g in grids)
            {
                foreach (var f in g.Fasteners)
                {
                    // Every fastener maps to its owning grid. A fastener id repeated across grids
                    // throws.
                    grid.Add(f.UniqueId, g);
                }
            }
            return grid;
        }

        public static IDictionary<int, CI.Geometry3D.IMatrix44> ConnectorsGridsLCS(IEnumerable<IOpenConnectorGrid> grids)
        {
            IDictionary<int, CI.Geometry3D.IMatrix44> dict = new Dictionary<int, CI.Geometry3D.IMatrix44>();
            foreach (IOpenConnectorGrid grid in grids)
            {
                foreach (var connector in grid.Fasteners)
                {
                    dict.Add(connector.UniqueId, grid.LCS);
                }
            }
            return dict;
        }

        /// <summary>
        /// https://stackoverflow.com/questions/6533565/calculating-the-cross-product-of-2-segments-in-3d
        /// </summary>
        /// <param name="concreteBlock">CrtBlock</param>
        /// <returns>Normal vector to crtBlock</returns>
        public static CI.Geometry3D.Vector3D GetCrtBlockNormVec(IConcreteBlock concreteBlock)
        {
            // The outline needs at least two segments. The product of the first two edge vectors
            // gives the normal, so those two edges must not be collinear, or the normalised result
            // is undefined.
            CI.Geometry3D.Vector3D vec = concreteBlock.Geometry.Outline.Segments.ElementAt(0).GetVectorFromSegment();
            CI.Geometry3D.Vector3D vec2 = concreteBlock.Geometry.Outline.Segments.ElementAt(1).GetVectorFromSegment();
            return (vec * vec2).Normalize;
        }

        /// <summary>
        /// The grid is found by Contains on the fastener collection, so it depends on that
        /// collection's equality for IConnector. Returns null when no grid holds the connector.
        /// </summary>
        public static IList<IOpenConnectorGridPart> GetConnectorConnectedPlates(IConnector connector, IEnumerable<IOpenGrid> grids)
        {
            foreach (var g in grids)
            { 
                if (g.Fasteners.Contains(connector))
                {
                    return g.ConnectedParts;
                }
            }
            return null;
        }

        public static IList<IConnector> GetConnectorsWithCommonConnectedPlates(IConnector connector, IEnumerable<IOpenGrid> grids)
        {
            // A connector that is in no grid gives null here, and the Select below then throws.
            IList<IOpenConnectorGridPart> gPart = GetConnectorConnectedPlates(connector, grids);
            IList<int> connectorConnectedPartsIDs = gPart.Select(p => p.Plate.UniqueId).ToList();
            List<IConnector> connectorsWitSimmilarForce = new List<IConnector>();

            foreach (var g in grids)
            {
                // A grid qualifies when all of its plate ids are among this connector's plate ids,
                // even if it has fewer plates. The connector's own grid always qualifies, so the
                // result includes the connector itself.
                if (g.ConnectedParts.Select(p => p.Plate.UniqueId).ToList().All(id => connectorConnectedPartsIDs.Contains(id)))
                {
                    connectorsWitSimmilarForce.AddRange(g.Fasteners);
                }
            }
            return connectorsWitSimmilarForce;
        }

        public static IDictionary<int, CI.Geometry3D.IMatrix44> AnchorsGridsLCS(IEnumerable<IOpenAnchorGrid> grids)
        {
            IDictionary<int, CI.Geometry3D.IMatrix44> dict = new Dictionary<int, CI.Geometry3D.IMatrix44>();
            foreach (IOpenAnchorGrid grid in grids)
            {
                foreach (var anchor in grid.Fasteners)
                {
                    // Each anchor maps to the LCS of its grid. Duplicate anchor ids across grids
                    // throw.
                    dict.Add(anchor.UniqueId, grid.LCS);
                }
            }
            return dict;
        }

        public static IDictionary<int, IOpenAnchorGrid> AnchorGrids(IEnumerable<IOpenAnchorGrid> grids)
        {
            IDictionary<int, IOpenAnchorGrid> dict = new Dictionary<int, IOpenAnchorGrid>();
            foreach (IOpenAnchorGrid grid in grids)
            {
                foreach (var anchor in grid.Fasteners)
                {
                    dict.Add(anchor.UniqueId, grid);
                }
            }
            return dict;
        }

        public static IDictionary<int, IOpenPinGrid> PinGrids(IEnumerable<IOpenPinGrid> grids)
        {
            IDictionary<int, IOpenPinGrid> dict = new Dictionary<int, IOpenPinGrid>();
            foreach (IOpenPinGrid grid in grids)
            {
                foreach (var pin in grid.Fasteners)
                {
                    dict.Add(pin.UniqueId, grid);
                }
            }
            return dict;
        }

        /// <summary>
        /// Gets integral forces of connectors (sum of all boltforces). Load cases of connectors have to contain just one connector.
        /// </summary>
        /// <param name="BoltInternalForcesLoadCases">All load cases indexed by connector unique id</param>
        /// <returns>Sum of forces of connector bolts in all load cases indexed by connector unique id</returns>
        public static IDictionary<int, IInternalForce> GetConnectorsIntegralForces(IDictionary<int, BoltInternalForces> BoltInternalForcesLoadCases)
        {
            IDictionary<int, IInternalForce> connectorsIntegralForces = new Dictionary<int, IInternalForce>();

            foreach (var kvp in BoltInternalForcesLoadCases)
            {
                double sumShearForceY = 0.0;
                double sumShearForceZ = 0.0;
                double sumNormalForce = 0.0;

                foreach (var boltForcesShearPlanes in kvp.Value.BoltsForces.Values)
                {
                    // A bolt entry with no shear planes aborts the whole summation. It is not
                    // skipped.
                    if (boltForcesShearPlanes == null || !boltForcesShearPlanes.Any())
                    {
                        throw new InvalidOperationException("GetConnectorsIntegralForces - no forces available.");
                    }
                    sumShearForceY += boltForcesShearPlanes.First().Qy;
                    sumShearForceZ += boltForcesShearPlanes.First().Qz;
                    sumNormalForce += boltForcesShearPlanes.First().N;
                }

                IInternalForce temp = new InternalForce(sumNormalForce, sumShearForceY, sumShearForceZ, 0, 0, 0);
                connectorsIntegralForces.Add(kvp.Key, temp);
            }
            return connectorsIntegralForces;
        }

        /// <summary>
        /// AlphaV is angle between normVec in AttackingPoint3D and Force in AttackingPoint3D. 
        /// </summary>
        /// <param name="shearBreakOutForceVec"></param>
        /// <param name="segment"></param>
        /// <param name="normVec"></param>
        /// <returns></returns>
        public static double CalculateShearBreakoutAlphaV(Vector3D shearBreakOutForceVec, ISegment3D segment, Vector3D normVec)
        {
            Vector3D vec = segment.GetVectorFromSegment() * normVec;
            return AnalyticGeometryCalculator.GetAngleBetweenVectors(shearBreakOutForceVec, vec, true);
        }

        /// <summary>
        /// Differs from GetConnectorsIntegralForces: shear is summed over every shear plane of each
        /// bolt, while tension still comes from the first plane only. A null connectorIds means all
        /// bolts. An empty list matches no bolt and yields zero forces.
        /// </summary>
        public static IDictionary<int, IInternalForce> GetConnectorsIntegralForce(IDictionary<int, BoltInternalForces> BoltInternalForcesLoadCases, IList<int> connectorIds = null)
        {
            IDictionary<int, IInternalForce> connectorsIntegralForces = new Dictionary<int, IInternalForce>();
            foreach (var kvp in BoltInternalForcesLoadCases)
            {
                double aggregatedTensionForce = 0.0;
                double aggregatedShearForceY = 0.0;
                double aggregatedShearForceZ = 0.0;

                foreach (KeyValuePair<int, BoltInternalForcesShearPlanes> boltForcesInShearPlanes in kvp.Value.BoltsForces)
                {
                    // The filter is applied to the bolt keys inside each load case. The outer key
                    // stays the load case key, and every load case gets an entry even when nothing
                    // matches.
                    if (connectorIds == null || connectorIds.Contains(boltForcesInShearPlanes.Key))
                    {
                        aggregatedTensionForce += GetTensionForce(boltForcesInShearPlanes.Value);
                        foreach (var boltForceInShearPlane in boltForcesInShearPlanes.Value)
                        {
                            aggregatedShearForceY += boltForceInShearPlane.Qy;
                            aggregatedShearForceZ += boltForceInShearPlane.Qz;
                        }
                    }
                }
                IInternalForce connectorForce = new InternalForce(aggregatedTensionForce, aggregatedShearForceY, aggregatedShearForceZ, 0, 0, 0);
                connectorsIntegralForces.Add(kvp.Key, connectorForce);
            }
            return connectorsIntegralForces;
        }

        /// <summary>
        /// Gets number of connectors with tension
        /// </summary>
        /// <param name="BoltInternalForcesLoadCases">Load cases of one connector</param>
        /// <returns>Number of connectors with tension</returns>
        public static int GetNumOfTensionedConnectors(IDictionary<int, BoltInternalForcesShearPlanes> BoltInternalForcesLoadCases)
        {
            // Counts entries whose first-plane tension is strictly positive. Zero tension is not
            // counted, and an empty entry throws.
            return BoltInternalForcesLoadCases.Values.Count(f => GetTensionForce(f) > 0);
        }

        /// <summary>
        /// Gets connectors that are tensioned
        /// </summary>
        /// <param name="allConnectors">List of all connectors</param>
        /// <param name="allConnectorForces">Forces in all connectors indexed by connector UniqeId</param>
        /// <returns>List of tensioned connectors</returns>
        public static IList<IConnector> GetTensionedConnectors(IList<IConnector> allConnectors, IDictionary<int, BoltInternalForcesShearPlanes> allConnectorForces)
        {
            IList<IConnector> tensionedConnectors = new List<IConnector>();
            foreach (var connector in allConnectors)
            {
                if (allConnectorForces.TryGetValue(connector.UniqueId, out BoltInternalForcesShearPlanes force))
                {
                    // Here a connector counts as tensioned when any shear plane has N > 0, which
                    // is a looser rule than GetNumOfTensionedConnectors. Connectors with no force
                    // entry are skipped.
                    if (force.Any(f => f.N > 0))
                    {
                        tensionedConnectors.Add(connector);
                    }
                }
            }
            return tensionedConnectors;
        }

        /// <summary>
        /// Gets global shear vector in GCS
        /// </summary>
        /// <param name="areAllGridAnchorsCriticalAndCreateSeparateBreakoutCones">Are all grid anchors critical and create separate breakout cones</param>
        /// <param name="boltLCS">Bolt LCS</param>
        /// <param name="gridLCS">Grid LCS</param>
        /// <param name="shearForceVec">Shear force vector</param>
        /// <param name="shearBreakOutForceVec">Shear breakout force vector</param>
        /// <returns>Shear vector in GCS</returns>
        public static CI.Geometry3D.Vector3D GetGlobalShearVector(bool areAllGridAnchorsCriticalAndCreateSeparateBreakoutCones, CI.Geometry3D.IMatrix44 boltLCS, CI.Geometry3D.IMatrix44 gridLCS, CI.Geometry3D.Vector3D shearForceVec, CI.Geometry3D.Vector3D shearBreakOutForceVec)
        {
            CI.Geometry3D.Vector3D globalShearVec = new Vector3D(0, 0, 0);

            // With separate cones, each anchor's own shear force is taken from the bolt LCS.
            // Otherwise the shared breakout force of the grid is taken from the grid LCS.
            if (areAllGridAnchorsCriticalAndCreateSeparateBreakoutCones)
            {
                globalShearVec = boltLCS.TransformToGCS(shearForceVec);
            }
            else
            {
                globalShearVec = gridLCS.TransformToGCS(shearBreakOutForceVec);
            }
            return globalShearVec;
        }

        /// <summary>
        /// Returns mapping between list of anchors which shares the shear force and concrete block
        /// </summary>
        /// <param name="agrids">List of anchors</param>
        /// <returns>Dictionary of concrete blocks</returns>
        public static IDictionary<int, IConcreteBlock> ConcreteBlocks(IEnumerable<IOpenAnchorGrid> agrids)
        {
            IDictionary<int, IConcreteBlock> dict = new Dictionary<int, IConcreteBlock>();
            foreach (IOpenAnchorGrid grid in agrids)
            {
                // Several grids on one block produce a single entry. The first grid's block
                // instance is the one stored.
                if ((grid.ConcreteBlock != null) && !dict.ContainsKey(grid.ConcreteBlock.UniqueId))
                {
                    dict.Add(grid.ConcreteBlock.UniqueId, grid.ConcreteBlock);
                }
            }
            return dict;
        }

        /// <summary>
        /// Returns 3D point in concrete block GCS. X and Y positions of connector in grid are used for transformation.
        /// </summary>
        /// <param name="connector">Anchor from anchor grid</param>
        /// <param name="concreteBlock">Concrete block, in which the anchor grid is deffined</param>
        /// <returns>Anchor position in GCS</returns>
        public static IPoint3D TransformConnectorToConcreteBlockGCS(IConnector connector, IConcreteBlock concreteBlock)
        {
            // Only the in-grid X and Y are used. The anchor is placed on the block's LCS plane at
            // Z = 0.
            return concreteBlock.LCS.TransformToGCS(new CI.Geometry3D.Point3D { X = connector.PositionInGrid.X, Y = connector.PositionInGrid.Y, Z = 0.0 });
        }

        /// <summary>
        /// Get all connection points (with base plates) from LCS coordinates to plate LCS coordinates
        /// </summary>
        /// <param name="anchorGrids">grids with connection points</param>
        /// <returns>list of connection points per concrete block in base plate coordinates</returns>
        public static IDictionary<int, IList<IPoint3D>> ConcreteBlockAnchorsToBasePlates(IEnumerable<IOpenAnchorGrid> anchorGrids)
        {
            IDictionary<int, IList<IPoint3D>> concreteBlocksAnchorPoints = new Dictionary<int, IList<IPoint3D>>();

            foreach (IOpenAnchorGrid g in anchorGrids)
            {
                if (concreteBlocksAnchorPoints.TryGetValue(g.ConcreteBlock.UniqueId, out IList<IPoint3D> anchorPoints))
                {
                    List<IPoint3D> points = anchorPoints.ToList();
                    // Positions are stored as given in each grid, without any transformation.
                    // Points from grids on the same block are concatenated in grid order.
                    points.AddRange(g.Fasteners.Select(p => p.PositionInGrid));

                    concreteBlocksAnchorPoints[g.ConcreteBlock.UniqueId] = points;
                }
                else
                {
                    concreteBlocksAnchorPoints.Add(g.ConcreteBlock.UniqueId, g.Fasteners.Select(p => p.PositionInGrid).ToList());
                }
            }

            return concreteBlocksAnchorPoints;
        }

        /// <summary>
        /// Returns mapping between anchor grid and list of anchor grids, which are based on the same concrete block
        /// </summary>
        /// <param name="anchorGrids">List of anchor grids</param>
        /// <returns>Dictionary of anchor grids</returns>
        public static IDictionary<IConcreteBlock, IList<IOpenAnchorGrid>> GetConcreteBlocksAnchorGrids(IList<IOpenAnchorGrid> anchorGrids)
        {
            IDictionary<IConcreteBlock, IList<IOpenAnchorGrid>> concreteBlocksAnchorGrids = new Dictionary<IConcreteBlock, IList<IOpenAnchorGrid>>();
            // Distinct and the Equals check below use the block's own equality. A grid with a null
            // block throws on Equals.
            foreach (IConcreteBlock concreteBlock in anchorGrids.Select(a => a.ConcreteBlock).Distinct().ToList())
            {
                IList<IOpenAnchorGrid> gridAnchors = new List<IOpenAnchorGrid>();
                foreach (var anchorGrid in anchorGrids)
                {
                    if (anchorGrid.ConcreteBlock.Equals(concreteBlock))
                    {
                        gridAnchors.Add(anchorGrid);
                    }
                }
                concreteBlocksAnchorGrids.Add(concreteBlock, gridAnchors);
            }
            return concreteBlocksAnchorGrids;
        }

        /// <summary>
        /// Merges grids that have common base plate into one grid by creating new clone grids
        /// </summary>
        /// <param name="anchorGrids">Anchor grids</param>
        /// <returns>List containing merged anchor grids</returns>
        public static IList<IOpenAnchorGrid> MergeGridsWithCommonBasePlate(IList<IOpenAnchorGrid> anchorGrids)
        {
            IList<IOpenAnchorGrid> mergedAnchorGrids = new List<IOpenAnchorGrid>();
            mergedAnchorGrids.Add(anchorGrids[0].CloneOpenAnchorGrid());
            foreach (IOpenAnchorGrid anchorGrid in anchorGrids.Skip(1))
            {
                // A grid merges into the first merged grid that both has equal grid properties and
                // holds equal anchors. Otherwise it starts a new merged grid.
                IOpenAnchorGrid similarMergedAnchorGrid = mergedAnchorGrids.FirstOrDefault(g => CalcHelper.AreGridsEqual(g, anchorGrid) && CalcHelper.AreAnchorsInGridsEqual(g, anchorGrid));

                if (similarMergedAnchorGrid != null)
                {
                    foreach (IConnector connector in anchorGrid.Fasteners)
                    {
                        // Connectors are cloned before being added, so merged grids never share
                        // connector instances with the input.
                        similarMergedAnchorGrid.Fasteners.Add(connector.Clone());
                    }
                }
                else
                {
                    mergedAnchorGrids.Add(anchorGrid.CloneOpenAnchorGrid());
                }
            }
            return mergedAnchorGrids;
        }

        /// <summary>
        /// Get value of defined segment in dictionary, where keys are segments
        /// </summary>
        /// <param name="dictionary">dictionary where keys are segments</param>
        /// <param name="segment">segment to search in dictionary</param>
        /// <returns>value of defined segment in dictionary</returns>
        public static double GetSegmentDictionaryValue(IDictionary<ISegment3D, double> dictionary, ISegment3D segment)
        {
            // A missing segment yields 0, not an exception.
            dictionary.TryGetValue(segment, out double segmentValue);
            return segmentValue;
        }

        /// <summary>
        /// Get value of defined segment in dictionary, where keys are segments
        /// </summary>
        /// <param name="dictionary">dictionary where keys are segments</param>
        /// <param name="segment">segment to search in dictionary</param>
        /// <returns>value of defined segment in dictionary</returns>
        public static IList<ShearBreakoutAreaSegmentAnchorGroup> GetSegmentDictionaryValue(IDictionary<ISegment3D, IList<ShearBreakoutAreaSegmentAnchorGroup>> dictionary, ISegment3D segment)
        {
            if (dictionary.TryGetValue(segment, out IList<ShearBreakoutAreaSegmentAnchorGroup> anchorGroups))
            {
                return anchorGroups;
            }
            return null;
        }

        /// <summary>
        /// Get anchors which fulfill critical segment criteria from defined key/value pair
        /// </summary>
        /// <param name="dictionary">dictionary where keys are segments and values are list of anchors ids</param>
        /// <param name="segment">critical segment in grid</param>
        /// <param name="uniqueId">anchor id of current breakout calculated anchor</param>
        /// <returns>anchors which fulfill critical segment criteria</returns>
        public static IList<int> GetSegmentDictionaryValue(IDictionary<ISegment3D, IList<IList<int>>> dictionary, ISegment3D segment, int uniqueId)
        {
            if (dictionary.TryGetValue(segment, out IList<IList<int>> anchorIdGroups))
            {
                foreach (var anchGrouup in anchorIdGroups)
                {
                    // Returns the first group that contains the anchor. When several groups
                    // contain it, the later ones are never seen.
                    if (anchGrouup.Contains(uniqueId))
                    {
                        return anchGrouup;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Get group of anchors which fulfill critical segment criteria from defined key/value pair
        /// </summary>
        /// <param name="dictionary">dictionary where keys are segments and values are list of anchors ids</param>
        /// <param name="segment">critical segment in grid</param>
        /// <param name="uniqueId">anchor id of current breakout calculated anchor</param>
        /// <returns>anchors which fulfill critical segment criteria</returns>
        public static ShearBreakoutAreaSegmentAnchorGroup GetSegmentDictionaryValue(IDictionary<ISegment3D, IList<ShearBreakoutAreaSegmentAnchorGroup>> dictionary, ISegment3D segment, int uniqueId)
        {
            if (dictionary.TryGetValue(segment, out IList<ShearBreakoutAreaSegmentAnchorGroup> anchorGroups))
            {
                foreach (var anchGrouup in anchorGroups)
                {
                    foreach (var anchorItem in anchGrouup.Items)
                    {
                        if (anchorItem.AnchorGeometry.Anchor.UniqueId == uniqueId)
                        {
                            return anchGrouup;
                        }
                    }
                }
            }

            return null;
        }

        public static CI.Geometry3D.Vector3D ExtractShearBreakOutForce(ShearBreakoutAreaSegmentAnchorGroup anchorGroup, ISegment3D seg, int loadCaseId, IList<int> listOfSegmentCriticalAnchorIDs)
        {
            CI.Geometry3D.Vector3D vec = new();
            // Only anchors listed as critical for this segment contribute, and only when they have
            // a force for both the given load case and the segment. When none qualify, the zero
            // vector is returned.
            foreach (var anchorGeometry in anchorGroup.GridGeometry.ListOfAnchorGeoms)
            {
                if (listOfSegmentCriticalAnchorIDs.Contains(anchorGeometry.Anchor.UniqueId) &&
                    anchorGeometry.ShearForceVectors.TryGetValue(loadCaseId, out var isiaDetailsForSegment) &&
                    isiaDetailsForSegment.TryGetValue(seg, out var force))
                {
                    vec += force;
                }
            }

            return vec;
        }

        /// <summary>
        /// Get value of defined segment in dictionary, where keys are segments
        /// </summary>
        /// <param name="dictionary">dictionary where keys are segments</param>
        /// <param name="segment">segment to find within dictionary</param>
        /// <param name="loadCaseId">Load case ID</param>
        /// <returns>value of defined segment in dictionary</returns>
        public static double GetSegmentDictionaryValue(IDictionary<int, IDictionary<ISegment3D, double>> dictionary, ISegment3D segment, int loadCaseId)
        {
            // 0.0 is returned both when the load case is missing and when the segment is missing.
            if (dictionary.TryGetValue(loadCaseId, out IDictionary<ISegment3D, double> segmentValues) && segmentValues.TryGetValue(segment, out double segmentValue))
            {
                return segmentValue;
            }
            return 0.0;
        }

        /// <summary>
        /// Calculates integral force of grid in critical segment (anchors in segment share1 forces)
        /// </summary>
        /// <param name="criticalSegmentsIntegralForces">dictionary of all critical segments forces</param>
        /// <returns>integral force of grid</returns>
        /// <remarks>integral force for grid is calculated as square root of sum of square values of integral forces of single segments (square root theorem)
        /// Critical segments with value &lt;= 0 are excluded</remarks>
        public static double CalculateGridIntegralShearForce(IDictionary<CI.Geometry3D.ISegment3D, double> criticalSegmentsIntegralForces)
        {
            double totalForce = 0.0;

            // sum of squares of segments shear force values and square root from this sum equels to integral shear force of grid
            foreach (var segmentForce in criticalSegmentsIntegralForces)
            {
                if (segmentForce.Value > 0)
                {
                    // For example, segment forces 3, 4 and -2 give sqrt(9 + 16) = 5; the negative
                    // value is skipped.
                    totalForce += Math.Pow(segmentForce.Value, 2);
                }
            }

            return Math.Sqrt(totalForce);
        }

        /// <summary>
        /// Calculates integral force of grid in critical segment when breakout fromula for Shear is used
        /// </summary>
        /// <param name="criticalSegmentsIntegralForces">dictionary of all segments forces</param>
        /// <param name="segment">critical segment in grid</param>
        /// <param name="anchorsCount">total number of anchor connectors in grid</param>
        /// <param name="criticalSegmentAnchorsCount">number of anchor connectors in critical segment are (alpha v > 75 deg)</param>
        /// <returns>integral force of grid</returns>
        /// <remarks>Critical segments with value &lt;= 0 are excluded</remarks>
        public static double CalculateGridIntegralShearForceSE(IDictionary<CI.Geometry3D.ISegment3D, double> criticalSegmentsIntegralForces, CI.Geometry3D.ISegment3D segment, int anchorsCount, int criticalSegmentAnchorsCount)
        {
            double totalForce = 0.0;

            // sum of squares of segments shear force values and square root from this sum equels to integral shear force of grid
            foreach (var segmentForce in criticalSegmentsIntegralForces.Where(x => x.Value > 0))
            {
                // Other segments are scaled by criticalSegmentAnchorsCount / anchorsCount before
                // squaring. For example, with 4 anchors, 2 of them critical, a critical-segment
                // force of 3 and another segment force of 8, the other term becomes 8 / 4 * 2 = 4,
                // giving sqrt(9 + 16) = 5. anchorsCount must be positive.
                totalForce += segmentForce.Key.Equals(segment) ? Math.Pow(segmentForce.Value, 2) : Math.Pow(segmentForce.Value / anchorsCount * criticalSegmentAnchorsCount, 2);
            }

            return Math.Sqrt(totalForce);
        }

        /// <summary>
        /// Returns bool information if cross section is circular
        /// </summary>
        /// <param name="crossSection">cross section to be checked</param>
        /// <returns>bool information if cross section is circular</returns>
        public static bool IsCrossSectionCircular(ICrossSection crossSection)
        {
            return crossSection.Components.Items.Any(c => c.Geometry is CssSteelCircularHollow);
        }

        /// <summary>
        /// Returns value of circular cross section radius
        /// </summary>
        /// <param name="crossSection">cross section data</param>
        /// <returns>radius</returns>
        public static double? GetCircularCrossSectionRadius(ICrossSection crossSection)
        {
            if (CalculatorUtil.IsCrossSectionCircular(crossSection))
            {
                // The radius is read from the first component whose geometry is circular hollow.
                return (crossSection.Components.Items.First(c => c.Geometry is CssSteelCircularHollow).Geometry as CssSteelCircularHollow).Radius;
            }
            return null;
        }

        /// <summary>
        /// Returns bool information if all grids share the base plate of same material and fu, fy
        /// </summary>
        /// <param name="anchorGrids">list of all grids</param>
        /// <returns>bool information if all grids share the base plate of same material and fu, fy</returns>
        public static bool AreBasePlatesAnchorsOfSameType(IEnumerable<IOpenAnchorGrid> anchorGrids)
        {
            foreach (var g1 in anchorGrids)
            {
                foreach (var g2 in anchorGrids)
                {
                    // Returns false only when two grids on the same base plate hold anchors that
                    // are not equal. Grids on different plates may differ. An empty input returns
                    // true.
                    if (!CalcHelper.AreAnchorsInGridsEqual(g1, g2) && g1.BasePlate.UniqueId == g2.BasePlate.UniqueId)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns bool information if all grids anchors have the same diameter
        /// </summary>
        /// <param name="anchorGrids">list of all grids</param>
        /// <returns>bool information if all grids anchors have the same diameter</returns>
        public static bool AreAnchorsOfSameSize(IEnumerable<IOpenAnchorGrid> anchorGrids)
        {
            // Only the first fastener of each grid is compared, and every grid needs at least one
            // fastener. An empty input gives a count of 0, so the result is false.
            return anchorGrids.Select(a => a.Fasteners.FirstOrDefault().Properties.Diameter).Distinct().Count() == 1;
        }

        /// <summary>
        /// Returns bool information if all grids anchors have the same length
        /// </summary>
        /// <param name="anchorGrids">list of all grids</param>
        /// <returns>bool information if all grids anchors have the same length</returns>
        public static bool AreAnchorsOfSameLength(IEnumerable<IOpenAnchorGrid> anchorGrids)
        {
            // Same rule as the diameter check. The first fastener of each grid decides, and an
            // empty input returns false.
            return anchorGrids.Select(a => a.Fasteners.FirstOrDefault().Length).Distinct().Count() == 1;
        }

        /// <summary>
        /// Returns bool information if all grids anchors of same type
        /// </summary>
        /// <param name="anchorGrids">list of all grids</param>
        /// <returns>bool information if all grids anchors of same type</returns>
        public static bool AreAnchorsOfSameType(IEnumerable<IOpenAnchorGrid> anchorGrids)
        {
            // Uses the equality of AnchorTypeData. An empty input returns false.
            return anchorGrids.Select(a => a.AnchorTypeData).Distinct().Count() == 1;
        }

        public static bool Contains(this string sourceStr, string containedStr, StringComparison compare)
        {
            // This is an extension method on string; a null sourceStr throws.
            return sourceStr.IndexOf(containedStr, compare) >= 0;
        }

        public static void SetButtWelds(WeldStructData weldStructData, IDictionary<int, IBaseCheckResData> weldResData, SyneLin.WsLibCssService.CodeType codeType, IWeldDetailingConstraints weldDetailingConstraints, PrideZa.ConnectionBasicTypes.SharedSettings.Models.Steel steelSettings)
        {
            foreach (KeyValuePair<int, IOpenWeld> openWeld in weldStructData.ConnectionWelds)
            {
                // Asynchronous placements are handled here together with fillet-butt welds. Their
                // results are filled with placeholders instead of analysis stresses.
                if (openWeld.Value.WeldType.HasFlag(WeldTypeCode.FilletButt) || openWeld.Value.Placement == WeldLinePlacemet.Async)
                {
                    WeldCheckResDataExt weldResult = new WeldCheckResDataExt();
                    weldResult.LoadCase = "-";
                    weldResult.Name = openWeld.Value.Name;

                    // Intermittent welds must implement IIntermittentWeld. For them the length is
                    // measured on the intermittent segments, not on the full geometry.
                    IWeldGeometry weldGeometry = openWeld.Value.WeldType.HasFlag(WeldTypeCode.Intermittent) ?
                        (openWeld.Value as IIntermittentWeld).GetIntermittentSegments() :
                        openWeld.Value.Geometry;

                    weldResult.Length = GeomOperation.GetLength(weldGeometry.Line1);
                    // NaN marks values that are not computed for these welds. CheckStatus is
                    // forced to true, so these welds never fail the strength check.
                    weldResult.LengthElem = double.NaN;
                    weldResult.Thickness = double.NaN;
                    weldResult.MaterialName = openWeld.Value.Material.Name;
                    weldResult.Fn = double.NaN;
                    weldResult.Rnd = double.NaN;
                    weldResult.MaxUnityCheck = double.NaN;
                    weldResult.UnityCheckWeld = double.NaN;
                    weldResult.UnityCheckStress = double.NaN;
                    weldResult.UnityCheckBaseMetal = double.NaN;
                    weldResult.CheckStatus = true;
                    weldResult.WeldType2 = WeldTypeCode.None;
                    weldResult.IsButtWeld = true;

                    // Detailing runs on the partly filled result, so it sees Length, Name and
                    // MaterialName, but not the stress fields set afterwards.
                    CheckWeldsDetailing(codeType, openWeld.Value, weldResult, weldDetailingConstraints, steelSettings);

                    weldResult.SigmaPerpendicular = double.NaN;
                    weldResult.SigmaPerpendicularMax = double.NaN;
                    weldResult.SigmaPerpendicularResistance = double.NaN;
                    weldResult.EquivalentStressResistance = double.NaN;
                    weldResult.MaxEquivalentStress = double.NaN;
                    weldResult.Taux = double.NaN;
                    weldResult.Tauy = double.NaN;
                    weldResult.PlasticStrain = double.NaN;
                    weldResult.PlasticCapacity = double.NaN;
                    weldResult.BetaW = double.NaN;
                    weldResult.LengthElemReduced = double.NaN;

                    // A weld key already present in weldResData makes Add throw.
                    weldResData.Add(openWeld.Key, weldResult);
                }
            }
        }

        /// <summary>
        /// Consolidates welds for closed cross section member. These welds don't result from FEA,
        /// therefore they are not present in load cases. This method creates average load cases for such
        /// welds.
        /// </summary>
        /// <param name="weldStructData">Weld struct data including all welds</param>
        /// <param name="weldLoadData">Weld load data including all load cases</param>
        /// <returns>Returns list of consolidated welds</returns>
        public static IDictionary<IOpenWeld, int> ConsolidateClosedSectionWelds(WeldStructData weldStructData, WeldLoadData weldLoadData)
        {
            IDictionary<IOpenWeld, IList<int>> conWeldsCheckParts = new Dictionary<IOpenWeld, IList<int>>();
            IDictionary<IOpenWeld, int> weldMap = new Dictionary<IOpenWeld, int>();

            foreach (WeldResultValues weldResults in weldLoadData.WeldResultValuesLoadCases.Values)
            {
                foreach (var kvp in weldResults.WeldStresses)
                {
                    // Welds with exactly one stress entry in some load case are collected. The
                    // first occurrence fixes each weld's list of connected part ids.
                    if (kvp.Value.Count == 1 && weldStructData.ConnectionWelds.TryGetValue(kvp.Key, out IOpenWeld weld))
                    {
                        IList<int> checkParts = new List<int>();
                        foreach (IWeldable weldable in weld.ConnectedParts)
                        {
                            checkParts.Add(weldable.UniqueId);
                        }

                        if (!conWeldsCheckParts.TryGetValue(weld, out _))
                        {
                            conWeldsCheckParts.Add(weld, checkParts);
                        }
                    }
                }
            }

            foreach (var weldCheckParts in conWeldsCheckParts)
            {
                int weldsWithCommonCheckPartsCount = 0;
                foreach (var weldToCompare in conWeldsCheckParts)
                {
                    // The count includes the weld itself, so every value is at least 1. Another
                    // weld counts when its part ids include all of this weld's part ids.
                    if (weldCheckParts.Value.All(conPartName => weldToCompare.Value.Contains(conPartName)))
                    {
                        weldsWithCommonCheckPartsCount++;
                    }
                }
                weldMap.Add(weldCheckParts.Key, weldsWithCommonCheckPartsCount);
            }

            return weldMap;
        }

        /// <summary>
        /// Set comparison ignoring order and duplicates. For example, [1, 1, 2] equals [2, 1].
        /// </summary>
        public static bool AreListsEqual<T>(IEnumerable<T> list1, IEnumerable<T> list2)
        {
            var except1 = list1.Except(list2);
            var except2 = list2.Except(list1);

            return !except1.Any() && !except2.Any();
        }

        public static void SetShearForceTransferMethod(IOpenAnchorGrid openAnchorGrid, AnchorCheckResDataExt anchorCheckResDataExt)
        {
            anchorCheckResDataExt.ShearForceTransfer = openAnchorGrid.ShearForceTransfer;
        }

        public static void UpdateCheckResults(IDictionary<int, IBaseCheckResData> results, IBaseCheckResData currentCheckResData, int uniqueId)
        {
            if (results.TryGetValue(uniqueId, out IBaseCheckResData data))
            {
                // when part has allready been checked and check fail data are allready in results -> overwrite data
                if (currentCheckResData.MaxUnityCheck >= data.MaxUnityCheck)
                {
                    currentCheckResData.CopyAllCommonPropertiesTo(data);
                }
            }
            else
            {
                results.Add(uniqueId, currentCheckResData);
            }
        }
        public static void CheckWeldsDetailing(SyneLin.WsLibCssService.CodeType codeType, IOpenWeld weld, WeldCheckResDataExt weldCheckResDataExt, IWeldDetailingConstraints weldDetailingConstraints, PrideZa.ConnectionBasicTypes.SharedSettings.Models.Steel steelSettings)
        {
            // With detailing switched off, nothing is run and the detailing fields of the result
            // stay untouched.
            if (steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing)
            {
                WeldDetailingData weldDetailingData = new WeldDetailingData(weld, weldCheckResDataExt);
                DetailingChecksWeld detailingChecks = new DetailingChecksWeld(weld, steelSettings.Design.General.General.WeldSizeIndicationMethod);

                // The calculator writes into detailingChecks, so the status lines below must
                // follow the Execute call.
                WeldDetailingCalculator weldDetailingCalculator = GetWeldDetailingCalculator(codeType, weld, weldCheckResDataExt, weldDetailingData, weldDetailingConstraints, detailingChecks);

                if (weld.WeldType.IsButtWeld())
                {
                    weldDetailingCalculator.ExecuteChecksForButtWelds();
                }
                else
                {
                    weldDetailingCalculator.ExecuteChecks();
                }

                weldCheckResDataExt.IsDetailingStatusOK = detailingChecks.AreAllDetailingChecksSatisfying();
                weldCheckResDataExt.IsDetailingStatusForReportOK = detailingChecks.IsDetailingStatusForReportOK();
                weldCheckResDataExt.DetailingChecksWeld = detailingChecks;
            }
        }

        private static WeldDetailingCalculator GetWeldDetailingCalculator(SyneLin.WsLibCssService.CodeType codeType, IOpenWeld weld, WeldCheckResDataExt weldCheckResDataExt, WeldDetailingData weldDetailingData, IWeldDetailingConstraints weldDetailingConstraints, DetailingChecksWeld detailingChecks)
        {
            switch (codeType)
            {
                case SyneLin.WsLibCssService.CodeType.EN:
                    return new CodeSpecificCalculations.EN.WeldDetailingCalculatorEN(weld, weldDetailingData, weldDetailingConstraints, weldCheckResDataExt, detailingChecks);

                case SyneLin.WsLibCssService.CodeType.IS:
                    return new CodeSpecificCalculations.IS.WeldDetailingCalculatorIS(weld, weldDetailingData, weldDetailingConstraints, weldCheckResDataExt, detailingChecks);

                // Codes other than EN and IS fall back to the generic detailing calculator.
                default:
                    return new WeldDetailingCalculator(weld, weldDetailingData, weldDetailingConstraints, weldCheckResDataExt, detailingChecks);
            }
        }

        /// <summary>
        /// Gets a value from list based on given index and default value safely
        /// </summary>
        /// <param name="list">List of values</param>
        /// <param name="index">Index of desired value</param>
        /// <param name="defValue">Default value that will be returned (when given index is out of list range)</param>
        /// <returns>Value from given list on given index if specified index exists or default value otherwise</returns>
        public static double GetListValueSafe(IList<double> list, int index, double defValue)
        {
            // A negative index is not guarded and throws.
            if (list.Count > 0 && index < list.Count)
            {
                return list[index];
            }
            return defValue;
        }

        /// <summary>
        /// Sets breakpoint on connector with specific ID when visual studio debugger is attached to make debugging easier
        /// </summary>
        /// <param name="connector">connector to be evaluated</param>
        /// <param name="id">Sample unique id of conector, where breakpoint shoud be set</param>
        public static void BreakOnConnector(IConnector connector, int id)
        {
            if (connector.UniqueId == id)
            {
                // Debugger.Break is also reached when no debugger is attached, so calls must not
                // remain in production paths.
                System.Diagnostics.Debugger.Break();
            }
        }

        /// <summary>
        /// Sets breakpoint on weld with specific ID when visual studio debugger is attached to make debugging easier
        /// </summary>
        /// <param name="weld">weld to be evaluated</param>
        /// <param name="id">Sample unique id of weld, where breakpoint shoud be set</param>
        public static void BreakOnWeld(IOpenWeld weld, int id)
        {
            if (weld.UniqueId == id)
            {
                System.Diagnostics.Debugger.Break();
            }
        }

        /// <summary>
        /// Creates transformed vector (vector from base plate value needs to be transformed by shear lug rotation). Only one shear iron is allowed for now.
        /// </summary>
        /// <param name="basePlateShearForceVector">Shear force vector acting in base plate</param>
        /// <param name="basePlate">Base plate</param>
        /// <param name="shearIron">Shear lug in base plate</param>
        /// <returns>Rotated proper vector</returns>
        public static CI.Geometry3D.Vector3D GetShearForceVectorInGCS(Vector3D basePlateShearForceVector, IOpenPlate basePlate, IShearIron shearIron)
        {
            Matrix44 tranformationMatrix = new Matrix44(basePlate.LCS);
            // The base plate LCS is rotated about its own Z axis by the shear lug rotation. Only
            // this one lug's rotation is applied.
            tranformationMatrix.Rotate(shearIron.Rotation, tranformationMatrix.AxisZ);

            double xdirection = basePlateShearForceVector.DirectionX;
            double ydirection = basePlateShearForceVector.DirectionY;

            // The Z component of the input is dropped, so only the in-plane shear is transformed.
            Vector3D shearForceInPlateLCS = new Vector3D(xdirection, ydirection, 0);
            return tranformationMatrix.TransformToGCS(shearForceInPlateLCS);
        }

        public static string GetWeldMinFuName(this IOpenWeld wld)
        {
            string weldMaterialName = string.Empty;

            // A welding material, when present, decides the name directly, with no strength
            // comparison.
            if (wld.Material.WeldingMaterial is IWeldingMaterial)
            {
                return (wld.Material.WeldingMaterial as IWeldingMaterial).Name;
            }

            // The weld needs at least two connected parts, or the indexing throws. Parts that are
            // not plates count as null.
            var wa = wld.ConnectedParts[0] as IPlate;
            var wb = wld.ConnectedParts[1] as IPlate;

            if (wb == null && wa == null)
            {
                weldMaterialName = wld.Material.Name;
            }
            else if (wb == null)
            {
                double wmatfbase = AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.GetMaterialFu(wa.Material, wa.Thickness);
                double wmatfcurr = wld.Material.Fu;
                double wmatfmin = Math.Min(wmatfbase, wmatfcurr);

                if (wmatfmin == wmatfbase)
                {
                    weldMaterialName = wa.Material.Name;
                }
                else if (wmatfmin == wmatfcurr)
                {
                    weldMaterialName = wld.Material.Name;
                }
            }
            else if (wa == null)
            {
                double wmatfbase = AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.GetMaterialFu(wb.Material, wb.Thickness);
                double wmatfcurr = wld.Material.Fu;
                double wmatfmin = Math.Min(wmatfbase, wmatfcurr);

                if (wmatfmin == wmatfbase)
                {
                    weldMaterialName = wb.Material.Name;
                }
                else if (wmatfmin == wmatfcurr)
                {
                    weldMaterialName = wld.Material.Name;
                }
            }
            else
            {
                double wmatbase1 = AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.GetMaterialFu(wa.Material, wa.Thickness);
                double wmatbase2 = AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.GetMaterialFu(wb.Material, wb.Thickness);
                double wmatfcurr = wld.Material.Fu;
                double wmatfmin = Math.Min(wmatbase1, Math.Min(wmatbase2, wmatfcurr));

                // Exact equality of doubles is used. On a tie, the first plate wins over the
                // second plate, and both win over the weld material. If no comparison matches, for
                // example when a value is NaN, the name stays empty.
                if (wmatfmin == wmatbase1)
                {
                    weldMaterialName = wa.Material.Name;
                }
                else if (wmatfmin == wmatbase2)
                {
                    weldMaterialName = wb.Material.Name;
                }
                else if (wmatfmin == wmatfcurr)
                {
                    weldMaterialName = wld.Material.Name;
                }
            }

            return weldMaterialName;
        }

        /// <summary>
        /// Get forces in shear planes in coordinate system of given bolt
        /// </summary>
        /// <param name="boltLCS">LCS of given bolt</param>
        /// <param name="boltInternalForcesShearPlanes">Force in shear planes expressed in model LCS</param>
        /// <returns></returns>
        public static ShearForcesInShearPlanes GetShearForcesInShearPlanes(IMatrix44 boltLCS, BoltInternalForcesShearPlanes boltInternalForcesShearPlanes)
        {
            // Shear forces are added in shear-plane order. Tension and moments are not carried
            // over.
            ShearForcesInShearPlanes shearForcesInShearPlanes = new ShearForcesInShearPlanes(boltLCS);

            foreach (var boltShearPlaneForce in boltInternalForcesShearPlanes)
            {
                shearForcesInShearPlanes.AddShearForces(new InternalShearForces(boltShearPlaneForce.Qy, boltShearPlaneForce.Qz));
            }

            return shearForcesInShearPlanes;
        }

        public static double GetWeldThickness(IOpenWeld weld)
        {
            if (weld.WeldType.IsPJP())
            {
                // PJP welds take Size * sqrt(2). For example, 5 becomes 7.07. Other weld types
                // return Size unchanged.
                return weld.Size * System.Math.Sqrt(2);
            }
            else
            {
                return weld.Size;
            }
        }

        public static double GetLegSize(IOpenWeld weld)
        {
            // Applies the factor to every weld type. For example, 5 gives 7.07.
            return weld.Size * System.Math.Sqrt(2);
        }

        public static double GetWeldBaseMetalUltimateStrength(IOpenWeld weld)
        {
            // Every connected part's material must be IMatSteel, or the cast yields null and the
            // access throws. The weakest part governs.
            return weld.ConnectedParts.Min(p => ((p.Material as CI.StructModel.Libraries.Material.IMatSteel).fu));
        }

        public static bool IsConnectorInCollection(IConnector connector, IEnumerable<IConnector> connectorData)
        {
            if (connectorData == null)
            {
                return false;
            }
            return connectorData.Any(x => x.UniqueId == connector.UniqueId);
        }

        /// <summary>
        /// Returns minimum spacing of anchors in grid
        /// </summary>
        /// <param name="anchorGeometryData">anchor geometric information</param>
        /// <returns>minimum spacing of anchors in grid</returns>
        public static double GetMinimumSpacingBetweenAnchorsForSidefaceBlowoutCalculation(IConeTensionFailureGeometry anchorGeometryData)
        {
            // Zero spacings are ignored. For example, Sx = 0 and Sy = 120 give 120, and both zero
            // gives 0.
            return new[] { anchorGeometryData.SxAnc, anchorGeometryData.SyAnc }
                .Where(s => s != 0)
                .DefaultIfEmpty(0)
                .Min();
        }

        public static bool IsMortarContactTypeWithNonZeroGrout(BasePlateContactType contactType, double groutThickness)
        {
            // The grout thickness must be strictly greater than zero, so a mortar contact with
            // zero grout returns false.
            return contactType == BasePlateContactType.Mortar && groutThickness.IsGreater(0.0);
        }

        public static bool IsBasePlateContactGap(BasePlateContactType basePlateContact)
        {
            return basePlateContact == BasePlateContactType.Gap;
        }

        public static BasePlateContactType GetBasePlateContactType(IOpenAnchorGrid anchorGrid)
        {
            // A missing contact definition is treated as Direct.
            return anchorGrid.BasePlateContact?.Type ?? BasePlateContactType.Direct;
        }

        public static double GetAnchorWasherPlateSize(IOpenAnchorGrid fanchorGrid)
        {
            if (AnchorCalculatorHelper.IsHeadedStudAnchor(fanchorGrid.AnchorTypeData))
            {
                return fanchorGrid.HeadedStudHeadDiameter;
            }
            else if (AnchorCalculatorHelper.IsCircularWasherPlateAnchor(fanchorGrid.AnchorTypeData) || AnchorCalculatorHelper.IsRectangularWasherPlateAnchor(fanchorGrid.AnchorTypeData))
            {
                return fanchorGrid.AnchorWasherPlateSize;
            }

            // Other anchor types have no washer or head, so they get 0.0.
            return 0.0;
        }

        public static bool UseReductionForConcreteCompressionStrengthCHN(double strength)
        {
            // Both bounds are inclusive.
            return strength >= 4.5e7 && strength <= 6.0e7;
        }

        public static bool IsHoleInPlateSlotted(IConnector connector, IOpenPlate plate)
        {
            return connector.GetSlottedHoleByPlateId(plate.UniqueId).IsSlottedHole();
        }

        /// <summary>
        /// Basically, it is GetValueOrDefault but it throws an exception if the key is not found
        /// </summary>
        public static TValue GetOrThrow<TKey, TValue>(IDictionary<TKey, TValue> dictionary, TKey key, string dictionaryName)
        {
            if (dictionary.TryGetValue(key, out var val))
                return val;

            // The exception lists every key present, to show what was available.
            var keys = String.Join(",", dictionary.Keys);
            throw new DictionaryKeyNotFoundException(key.ToString(), dictionaryName, keys);
        }

        public static Exception InvalidWeldEstimationConstants()
        {
            return new InvalidOperationException($"WeldEstimationConstants are not available for this design code.");
        }

        /// <summary>
        /// Calculates distance between anchors tensile center of gravity anc concrete compression center of gravity in base plate LCS
        /// </summary>
        /// <param name="fanchorGrid">anchor grid</param>
        /// <param name="crtBlockStressData">concrete block results</param>
        /// <param name="anchorGeom"></param>
        /// <returns>Distance between anchors tensile center of gravity anc concrete compression center of gravity in base plate LCS</returns>
        public static double GetDistanceBetweenAnchorsTensileCenterAndConcreteCompressionCenter(IOpenAnchorGrid fanchorGrid, ConcreteBlockStressData crtBlockStressData, AnchorGeometryData anchorGeom)
        {
            // The compression centre is moved into the concrete block LCS before comparing. The
            // distance is measured in plane only, so Z is ignored.
            IPoint3D crtBlockProjGce = fanchorGrid.ConcreteBlock.LCS.TransformToLCS(new CI.Geometry3D.Point3D(crtBlockStressData.CompressionCenter.X, crtBlockStressData.CompressionCenter.Y, crtBlockStressData.CompressionCenter.Z));

            return AnalyticGeometryCalculator.Point2PointDistanceIn2D(new CI.Geometry3D.Point3D(anchorGeom.cX, anchorGeom.cY, 0),
                                                                            crtBlockProjGce);
        }

        public static IOpenAnchorGrid GetAnchorGrid(IEnumerable<IOpenAnchorGrid> anchorGrids, KeyValuePair<int, ConcreteBlockStressData> concreteBlockStressData)
        {
            // Returns null when no grid sits on that block. When several grids do, the first one
            // wins.
            return anchorGrids.FirstOrDefault(ag => ag.ConcreteBlock.UniqueId == concreteBlockStressData.Key);
        }

        public static bool IsShearForceTransferedByShearLug(ShearForceTransferMethods shearForceTransferMethod)
        {
            return shearForceTransferMethod == ShearForceTransferMethods.ShearLug;
        }

        public static bool IsShearForceTransferMethodSupported(SyneLin.WsLibCssService.CodeType codeType, ShearForceTransferMethods shearForceTransferMethod)
        {
            // Base plate friction is checked under every code; the Australian code also checks a shear lug.
            return shearForceTransferMethod == ShearForceTransferMethods.Friction
                || codeType == SyneLin.WsLibCssService.CodeType.AS && shearForceTransferMethod == ShearForceTransferMethods.ShearLug;
        }

        public static double GetAnchorYieldStrength(IOpenAnchorGrid anchorGrid, IConnector connector)
        {
            if(AnchorCalculatorHelper.IsReinforcementAnchor(anchorGrid.AnchorTypeData))
            {
                // Reinforcement materials other than the two handled types hit no arm of the
                // switch and throw at runtime.
                return connector.Properties.Material switch
                {
                    IMatReinforcementECEN matReinf => AnalysisModelCreatorConnection.GenericCalculators.GenericCalculatorEN.GetReinforcementAnchorYieldStrength(connector, matReinf),
                    IMatReinforcementACI => AnalysisModelCreatorConnection.GenericCalculators.GenericCalculatorAISC.GetReinforcementAnchorYieldStrength(connector)
                };
            }
            else
            {
                return connector.Properties.fy;
            }
        }

    }
}
