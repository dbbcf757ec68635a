/*
 * Picks, for each topological member, the points on its structural members where load effects are
 * taken, and packs each one into a MemberIdent. LoadEffectPositions builds one
 * LoadEffectCandidateNodes index over all members up front. It then reads each member's filtered
 * candidate nodes from that index. A member without IsContinuous gets at most one ident, at the
 * foreign node farthest from its connection point. A continuous member gets up to two: the first
 * foreign node met from the start of its element chain and the first met from the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Common.CheckMember;
using CI.Geometry3D;
using CI.StructModel.Structure;
using SyneLin.Connections.Topology;

namespace SyneLin.BimToConnections.Service
{
    /// <summary>
    /// A wrapper class on the topology model which provides all necessary geometrical informatoin (together with LoadEffectPositions) to create Conmodel Load efects for individual topology model members
    /// </summary>
    internal class MemberIdent
    {
        /// <summary>
        /// Acutal member matching the topology model member
        /// </summary>
        public IMember1D Member;

        /// <summary>
        /// Acutal element
        /// </summary>
        public IElement1D Element;

        /// <summary>
        /// True if the load effect is at the end of the member
        /// </summary>
        public bool IsEnd;

        /// <summary>
        /// Position of a load effect on a matching structural member
        /// </summary>
        public double PositionOnMember;

        /// <summary>
        /// Position of a load effect on an element
        /// </summary>
        public double RelativePositionOnElement;

        /// <summary>
        /// Design member that owns the topological member, taken from its RelatedBeam.
        /// </summary>
        public ConnectedDesignMember ConnectedDesignMember;
    }

    /// <summary>
    /// Class aggregates all necessary geometrical information to create load effect locaitons on individual topological members. (Postion of load efface on elements and members, applicabel structural members, etc.)
    /// </summary>
    internal class LoadEffectPositions
    {
        /// <summary>
        /// Amount GetShift moves a position away from an element joint inside a member.
        /// </summary>
        private const double Epsilon = 0.0001;

        /// <summary>
        /// Built once from every topological member given to the constructor. Filtering by shared
        /// nodes therefore sees all of them, and later calls only read it.
        /// </summary>
        private readonly LoadEffectCandidateNodes _loadEffectCandidateNodes;

        public LoadEffectPositions(IEnumerable<ITopologicalMember> topologicalMembers)
        {
            _loadEffectCandidateNodes = new LoadEffectCandidateNodes(topologicalMembers);
        }

        /// <summary>
        /// Returns up to two idents for a continuous member, one per side, and zero or one for any
        /// other member.
        /// </summary>
        public IEnumerable<MemberIdent> GetMemberIdents(ITopologicalMember topologicalMember)
        {
            if (topologicalMember.IsContinuous)
            {
                return GetMemberIdentsContinuous(topologicalMember);
            }

            var memberIdent = GetMemberIdentsEnded(topologicalMember);
            if (memberIdent == null)
            {
                return Enumerable.Empty<MemberIdent>();
            }

            return new[] { memberIdent };
        }

        private MemberIdent GetMemberIdentsEnded(
            ITopologicalMember topologicalMember)
        {
            // RelatedBeam must be a ConnectedDesignMember; any other type makes this cast throw.
            var connectedDesignMember = (ConnectedDesignMember)topologicalMember.RelatedBeam;

            // Holds the nodes of this member that another design member also touches, plus this
            // member's own connection-point nodes.
            var nodes = _loadEffectCandidateNodes.GetCandidateNodes(topologicalMember).ToList();

            var connectionPointNode = GetMemberConnectionPoint(topologicalMember, nodes);

            // Keeps only foreign nodes. Own nodes are left out of the choice but stay in nodes for
            // the connection-point lookups.
            var loadEffectCandidateNodes = nodes
                .Where(x => !x.IsMemberNode)
                .ToList();

            LoadEffectCandidateNodes.CandidateNode connectionPoint;

            if (!connectionPointNode.HasValue)
            {
                if (loadEffectCandidateNodes.Count == 0)
                {
                    return null;
                }

                // With no marked connection point, the first foreign node takes that role and
                // stops being a load effect candidate.
                connectionPoint = loadEffectCandidateNodes[0];
                loadEffectCandidateNodes.RemoveAt(0);

                if (nodes.Count > 1)
                {
                    // An own member node at the same point replaces it when present. The ident's
                    // IsEnd then comes from this member's own segment flag.
                    var memberNode = nodes
                        .Where(x => x.IsMemberNode)
                        .Where(x => x.Node.Id == connectionPoint.Node.Id).Cast<LoadEffectCandidateNodes.CandidateNode?>()
                        .FirstOrDefault();
                    if (memberNode.HasValue)
                    {
                        connectionPoint = memberNode.Value;
                    }
                }
            }
            else
            {
                connectionPoint = connectionPointNode.Value;
            }

            LoadEffectCandidateNodes.CandidateNode node;

            // Drops every remaining foreign node at the connection point, for example the same
            // point found on two adjacent elements. This way the chosen node differs from it when
            // possible.
            loadEffectCandidateNodes.RemoveAll(x => x.Node.Id == connectionPoint.Node.Id);
            if (loadEffectCandidateNodes.Count == 0)
            {
                // Nothing else is left, so the load effect sits at the connection point itself.
                node = connectionPoint;
            }
            else if (loadEffectCandidateNodes.Count == 1)
            {
                node = loadEffectCandidateNodes[0];
            }
            else
            {
                // With the connection point at 5 and candidates at 2 and 9 along the design
                // member, the distances are 3 and 4, so 9 is chosen.
                node = GetFarthestNodeFromConnectionPoint(loadEffectCandidateNodes, connectionPoint);
            }

            return GetMemberIdentEnded(connectedDesignMember, node, connectionPoint.Node);
        }

        private IEnumerable<MemberIdent>
            GetMemberIdentsContinuous(ITopologicalMember topologicalMember)
        {
            var connectedDesignMember = (ConnectedDesignMember)topologicalMember.RelatedBeam;
            var elements = GetElements(connectedDesignMember).ToList();
            var nodes = _loadEffectCandidateNodes.GetCandidateNodes(topologicalMember).ToList();
            var loadEffectNodeCandidates = nodes
                .Where(x => !x.IsMemberNode)
                .ToList();

            // Without foreign nodes, the own connection point becomes the only candidate. If there
            // is none, the member yields no idents.
            if (loadEffectNodeCandidates.Count == 0)
            {
                var connectionPointNode = GetMemberConnectionPoint(topologicalMember, nodes);
                if (connectionPointNode.HasValue)
                {
                    loadEffectNodeCandidates =
                        new List<LoadEffectCandidateNodes.CandidateNode> { connectionPointNode.Value };
                }
                else
                {
                    yield break;
                }
            }
            
            var startNode = GetMemberIdentsContinuousFromStart(elements, loadEffectNodeCandidates);
            if (startNode.HasValue)
            {
                var valueTuple = startNode.Value;
                // Start and end sides swap IsEnd when the design member has reversed orientation.
                // With a single candidate, both sides yield the same node with opposite IsEnd.
                yield return GetMemberIdentContinuous(connectedDesignMember, valueTuple.Item1, valueTuple.Item2,
                    !connectedDesignMember.IsReverseOrientation);
            }

            var endNode = GetMemberIdentsContinuousFromEnd(elements, loadEffectNodeCandidates);
            if (endNode.HasValue)
            {
                var valueTuple = endNode.Value;
                yield return GetMemberIdentContinuous(connectedDesignMember, valueTuple.Item1, valueTuple.Item2,
                    connectedDesignMember.IsReverseOrientation);
            }
        }

        /// <summary>
        /// Returns the first own node marked as connection point, or null. The cast to nullable
        /// lets FirstOrDefault return null instead of a default struct.
        /// </summary>
        private LoadEffectCandidateNodes.CandidateNode? GetMemberConnectionPoint(ITopologicalMember topologicalMember, IEnumerable<LoadEffectCandidateNodes.CandidateNode> nodes)
        {
            return nodes
                .Where(x => x.Node.TopologicalMember == topologicalMember)
                .Where(x => x.Node.IsConnectionPoint)
                .Cast<LoadEffectCandidateNodes.CandidateNode?>()
                .FirstOrDefault();
        }

        /// <summary>
        /// An element end inside a member at 2.0 gives 1.9999; an element start at 2.0 gives
        /// 2.0001. At the member's outer ends IsInside is false and the position stays unchanged.
        /// </summary>
        private double GetShift(bool isEnd, bool isInside)
        {
            var shift = isEnd ? -Epsilon : Epsilon;
            if (!isInside)
            {
                shift = 0;
            }

            return shift;
        }

        private MemberIdent GetMemberIdentContinuous(ConnectedDesignMember connectedDesignMember,
            ConnectedElementDescriptor elementDescriptor,
            LoadEffectCandidateNodes.CandidateNode node,
            bool isEnd)
        {
            // The same shift is added to both the absolute and the relative position.
            var shift = GetShift(isEnd, elementDescriptor.IsInside);

            return new MemberIdent
            {
                IsEnd = isEnd,
                Member = elementDescriptor.Member1D,
                PositionOnMember = node.AbsolutePositionOnMember + shift,
                RelativePositionOnElement = node.RelativeElementPosition + shift,
                Element = node.FoundOnElement,
                ConnectedDesignMember = connectedDesignMember
            };
        }


        /// <summary>
        /// IsEnd follows the connection point, while the shift follows the chosen node's own
        /// segment and inside flags.
        /// </summary>
        private MemberIdent GetMemberIdentEnded(
            ConnectedDesignMember connectedDesignMember,
            LoadEffectCandidateNodes.CandidateNode candidateNode,
            LoadEffectCandidateNodes.Node connectionPoint)
        {
            var isEnd = candidateNode.Node.IsSegmentEndPoint;
            var isInside = candidateNode.Node.IsInsideOfMember;

            var shift = GetShift(isEnd, isInside);

            return new MemberIdent()
            {
                IsEnd = connectionPoint.IsSegmentEndPoint,
                Member = candidateNode.FoundOnMember,
                PositionOnMember = candidateNode.AbsolutePositionOnMember + shift,
                RelativePositionOnElement = candidateNode.RelativeElementPosition + shift,
                Element = candidateNode.FoundOnElement,
                ConnectedDesignMember = connectedDesignMember
            };
        }


        /// <summary>
        /// elements is ordered descriptor by descriptor, element by element. The result is a
        /// candidate on the earliest element that has any, taken in candidate-list order, not by
        /// nearness within that element.
        /// </summary>
        private (ConnectedElementDescriptor, LoadEffectCandidateNodes.CandidateNode)?
            GetMemberIdentsContinuousFromStart(
                List<(ConnectedElementDescriptor, IElement1D)> elements,
                List<LoadEffectCandidateNodes.CandidateNode> candidates
            )
        {
            foreach (var valueTuple in elements)
            {
                var (elementDescriptor, element) = valueTuple;
                foreach (var candidateNode in candidates)
                {
                    var d = candidateNode.FoundOnElement;
                    if (d.Id == element.Id)
                    {
                        return (elementDescriptor, candidateNode);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Mirrors the start search, walking elements from the last one back.
        /// </summary>
        private (ConnectedElementDescriptor, LoadEffectCandidateNodes.CandidateNode)?
            GetMemberIdentsContinuousFromEnd(
                List<(ConnectedElementDescriptor, IElement1D)> elements,
                List<LoadEffectCandidateNodes.CandidateNode> candidates)
        {
            for (int i = elements.Count - 1; i >= 0; i--)
            {
                var valueTuple = elements[i];
                var (elementDescriptor, element) = valueTuple;
                foreach (var candidateNode in candidates)
                {
                    var d = candidateNode.FoundOnElement;
                    if (d.Id == element.Id)
                    {
                        return (elementDescriptor, candidateNode);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Flattens the descriptors' members into (descriptor, element) pairs in chain order, which
        /// the start and end searches depend on.
        /// </summary>
        private IEnumerable<(ConnectedElementDescriptor, IElement1D)> GetElements(
            ConnectedDesignMember connectedDesignMember)
        {
            foreach (var elementDescriptor in connectedDesignMember.Members)
            {
                var elements = elementDescriptor.Member1D.Elements1D;
                foreach (var element in elements)
                {
                    yield return (elementDescriptor, element);
                }
            }
        }

        private static LoadEffectCandidateNodes.CandidateNode GetFarthestNodeFromConnectionPoint(
            List<LoadEffectCandidateNodes.CandidateNode> candidateNodes,
            LoadEffectCandidateNodes.CandidateNode connectionPoint)
        {
            // OrderByDescending is stable, so candidates that compare equal keep list order and
            // First takes the earliest of them.
            return candidateNodes.OrderByDescending(x => x, new FarthestCandidateNodeComparer(connectionPoint)).First();
        }

        private sealed class FarthestCandidateNodeComparer : IComparer<LoadEffectCandidateNodes.CandidateNode>
        {
            private readonly LoadEffectCandidateNodes.CandidateNode _connectionPoint;

            public FarthestCandidateNodeComparer(LoadEffectCandidateNodes.CandidateNode connectionPoint)
            {
                _connectionPoint = connectionPoint;
            }

            /// <summary>
            /// Orders by distance from the connection point along the design member. When distances
            /// are equal and the elements differ, a node on the connection point's element ranks
            /// lower, so the node on the other element is picked. Example: the connection point is
            /// at 5 on element A, with candidates at 3 on A and 7 on B; B's node wins.
            /// </summary>
            public int Compare(LoadEffectCandidateNodes.CandidateNode x, LoadEffectCandidateNodes.CandidateNode y)
            {
                var d1 = GetDistanceToConnectionPoint(x);
                var d2 = GetDistanceToConnectionPoint(y);

                if (d1 > d2)
                {
                    return 1;
                }

                if (d1 < d2)
                {
                    return -1;
                }

                if (x.FoundOnElement.Id == y.FoundOnElement.Id)
                {
                    return 0;
                }

                if (IsOnSameElementAsConnectionPoint(x))
                {
                    return -1;
                }

                if (IsOnSameElementAsConnectionPoint(y))
                {
                    return 1;
                }

                return 0;
            }

            private double GetDistanceToConnectionPoint(LoadEffectCandidateNodes.CandidateNode x)
            {
                return Math.Abs(x.PositionOnDesignMember - _connectionPoint.PositionOnDesignMember);
            }

            private bool IsOnSameElementAsConnectionPoint(LoadEffectCandidateNodes.CandidateNode x)
            {
                return x.FoundOnElement.Id == _connectionPoint.FoundOnElement.Id;
            }
        }
    }
}
