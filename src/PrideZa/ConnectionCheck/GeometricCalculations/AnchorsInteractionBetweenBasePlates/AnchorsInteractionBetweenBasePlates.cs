/*
 * Works out once, in the constructor, which anchors interact with anchors on other base plates,
 * and whether any concrete block carries anchor grids on more than one surface. The query methods
 * then only read the stored results. Anchor grids are grouped first by concrete block and then by
 * base plate, and only anchors on different base plates of the same block are paired. In tension,
 * a pair counts when the anchors are closer than 1.5 times the sum of their lengths. In shear, any
 * other base plate with anchors on the same block is enough.
 */
using CI;
using CI.Geometry3D;
using SyneLin.Connections.Model;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.ConnectionCheck.GeometricCalculations.AnchorsInteractionBetweenBasePlates
{
    public class AnchorsInteractionBetweenBasePlates : IAnchorsInteractionBetweenBasePlates
    {
        /// <summary>
        /// Each list holds an anchor at most once, because every Add is guarded by a Contains
        /// check.
        /// </summary>
        private readonly List<IConnector> _anchorsInteractingInTension;
        private readonly List<IConnector> _anchorsInteractingInShear;
        private readonly bool _anchorsInteractWinklerOneCbMoreSurfaces;

        public AnchorsInteractionBetweenBasePlates(IEnumerable<IOpenAnchorGrid> anchorGrids)
        {
            _anchorsInteractingInTension = GetAnchorsInteractingInTension(anchorGrids);
            _anchorsInteractingInShear = GetAnchorsInteractingInShear(anchorGrids);
            _anchorsInteractWinklerOneCbMoreSurfaces = GetAnchorsInteractionWinkler(anchorGrids);
        }

        public bool IsAnchorInteractingInTension(IConnector connector)
        {
            // The lookup uses List.Contains, so a connector matches by its equality, and the cost
            // grows with the number of interacting anchors.
            return _anchorsInteractingInTension.Contains(connector);
        }

        public bool IsAnchorInteractingInShear(IConnector connector)
        {
            return _anchorsInteractingInShear.Contains(connector);
        }

        public bool AreMoreWinklersOnOneConcreteBlockAndMoreSurfaces()
        {
            return _anchorsInteractWinklerOneCbMoreSurfaces;
        }

        /// <summary>
        /// When any anchor of a base plate comes within the limit of any anchor on another plate of
        /// the same block, every anchor of the first plate is added, not just that pair. The other
        /// plate's anchors are added when its own group is visited, since the distance and the
        /// limit are the same in both directions.
        /// </summary>
        private static List<IConnector> GetAnchorsInteractingInTension(IEnumerable<IOpenAnchorGrid> anchorGrids)
        {
            var anchorsInteractingInTension = new List<IConnector>();

            var distances = new List<(int, int, double, double)>();

            // Group per ConcreteBlock Id
            foreach (var anchorConcreteBlockGroup in anchorGrids.GroupBy((x => x.ConcreteBlock.UniqueId)))
            {
                var anchorConcreteBlockBasePlateGroups = anchorConcreteBlockGroup.GroupBy(x => x.BasePlate.UniqueId);
                foreach (var basePlateGrids in anchorConcreteBlockBasePlateGroups)
                {
                   var anchors = basePlateGrids.SelectMany(x => x.Fasteners);

                    // This collects the fasteners of every base-plate group on this block except
                    // the current one. It is a deferred query and is enumerated again for each
                    // anchor1.
                    var otherAnchors = anchorConcreteBlockBasePlateGroups
                        .Where(x => x.Key != basePlateGrids.Key)
                        .Flatten()
                        .SelectMany(y => y.Fasteners);

                    // Find Anchors interacting in Tension
                    foreach (var anchor1 in anchors)
                    {
                        foreach (var anchor2 in otherAnchors)
                        {
                            // The grid that owns each anchor is found by searching the block's
                            // grids for the first one whose fasteners contain it; AnchorGeometry
                            // then supplies the anchor's FlattenPositionInGCS.
                            var g1 = new AnchorGeometry(
                                anchor1,
                                anchorConcreteBlockBasePlateGroups.Flatten().FirstOrDefault(ag => ag.Fasteners.Contains(anchor1)),
                                null
                            );

                            var g2 = new AnchorGeometry(
                                anchor2,
                                anchorConcreteBlockBasePlateGroups.Flatten().FirstOrDefault(ag => ag.Fasteners.Contains(anchor2)),
                                null
                            );


                            // Calculate distance between anchors
                            var subtracted = GeomOperation.Subtract(g1.FlattenPositionInGCS, g2.FlattenPositionInGCS);
                            var distance = subtracted.Magnitude;

                            // Calculate the limit value distance
                            var distanceLimit = 1.5 * (anchor1.Length + anchor2.Length);

                            distances.Add(
                                (anchor1.UniqueId, anchor2.UniqueId, distance, distanceLimit)
                                );

                            // With lengths of 200 and 300 the limit is 1.5 × 500 = 750, so anchors
                            // 700 apart mark the whole current plate and anchors 800 apart do not.
                            if (distance.IsLesser(distanceLimit, 1e-10))
                            {
                                // Add anchors to the list since they are closer than the limit
                                foreach (var anchor in anchors)
                                {
                                    if (!anchorsInteractingInTension.Contains(anchor))
                                    {
                                        anchorsInteractingInTension.Add(anchor);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return anchorsInteractingInTension;
        }

        /// <summary>
        /// No distance is computed here. The nested loops only reach the Add when both the current
        /// plate and some other plate on the same block have anchors, and then every anchor of the
        /// current plate is added. For example, a block with two anchored base plates marks all
        /// anchors on both, while a block with a single base plate marks none.
        /// </summary>
        private static List<IConnector> GetAnchorsInteractingInShear(IEnumerable<IOpenAnchorGrid> anchorGrids)
        {
            var anchorsInteractingInShear = new List<IConnector>();

            // Group per ConcreteBlock Id
            foreach (var anchorConcreteBlockGroup in anchorGrids.GroupBy((x => x.ConcreteBlock.UniqueId)))
            {
                var anchorConcreteBlockBasePlateGroups = anchorConcreteBlockGroup.GroupBy(x => x.BasePlate.UniqueId);
                foreach (var basePlateGrids in anchorConcreteBlockBasePlateGroups)
                {
                    var anchors = basePlateGrids.SelectMany(x => x.Fasteners);

                    var otherAnchors = anchorConcreteBlockBasePlateGroups
                        .Where(x => x.Key != basePlateGrids.Key)
                        .Flatten()
                        .SelectMany(y => y.Fasteners);

                    // Find Anchors interacting in Shear
                    foreach (var anchor1 in anchors)
                    {
                        foreach (var anchor2 in otherAnchors)
                        {
                            foreach (var anchor in anchors)
                            {
                                if (!anchorsInteractingInShear.Contains(anchor))
                                {
                                    anchorsInteractingInShear.Add(anchor);
                                }
                            }
                        }
                    }
                }
            }

            return anchorsInteractingInShear;
        }

        /// <summary>
        /// Returns true when any one concrete block has grids on two or more distinct
        /// ConcreteBlockSurfaceId values. Grids on one block with surfaces 1 and 2 give true; two
        /// blocks with one surface each give false, and empty input gives false.
        /// </summary>
        public static bool GetAnchorsInteractionWinkler(IEnumerable<IOpenAnchorGrid> anchorGrids)
        {
            return anchorGrids
                    .GroupBy(x => x.ConcreteBlock.UniqueId)
                    .Any(group => group.Select(ag => ag.ConcreteBlockSurfaceId).Distinct().Count() > 1);
        }

    }
}
