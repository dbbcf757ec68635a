/*
 * Indexes the element end points of the given topological members' design members, and records
 * which of those points lie on each member's elements. The constructor collects all nodes first.
 * For each member it then records every node found on its elements, with positions. It also
 * counts, per point Id, how often a point lies on a design member other than its own.
 * GetCandidateNodes keeps points shared with another design member, plus the member's own
 * connection-point nodes.
 */
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using CI.Geometry3D;
using CI.StructModel.Structure;
using CI.Common.CheckMember;
using SyneLin.Connections.Topology;

namespace SyneLin.BimToConnections.Service
{
    internal class LoadEffectCandidateNodes
    {
        private readonly List<Node> _nodes;
        /// <summary>
        /// Keyed by point Id, so all nodes at one point share a count. A point is counted once for
        /// each foreign element it is found on.
        /// </summary>
        private readonly Dictionary<int, int> _nodeUseCount = new Dictionary<int, int>();

        /// <summary>
        /// Candidates per TopologicalId; a repeated id keeps only the last member's list.
        /// </summary>
        private readonly Dictionary<int, List<CandidateNode>> _candidateNodes =
            new Dictionary<int, List<CandidateNode>>();

        public LoadEffectCandidateNodes(IEnumerable<ITopologicalMember> topologicalMembers)
        {
            // Must be filled before the loop, because each member is matched against the nodes of
            // all members.
            _nodes = topologicalMembers.SelectMany(x => GetNodes(x)).ToList();
            foreach (var topologicalMember in topologicalMembers)
            {
                // ToList runs the lazy iterator now, so _nodeUseCount is complete before any query
                // reads it.
                _candidateNodes[topologicalMember.TopologicalId] = GetAllCandidateNodes(topologicalMember).ToList();
            }
            
        }

        public IEnumerable<CandidateNode> GetCandidateNodes(ITopologicalMember topologicalMember)
        {
            // && binds tighter than ||. An own-member node also passes when another design member
            // touches its point, which is why callers filter IsMemberNode again.
            return _candidateNodes[topologicalMember.TopologicalId].Where(x =>
                GetNodeUseCount(x.Node) > 0 || x.Node.IsConnectionPoint && x.IsMemberNode);
        }

        private int GetNodeUseCount(Node node)
        {
            var usageCount = 0;
            if (_nodeUseCount.TryGetValue(node.Id, out usageCount))
            {
                return usageCount;
            }
            

            return 0;
        }

        private IEnumerable<CandidateNode> GetAllCandidateNodes(ITopologicalMember topologicalMember)
        {
            var connectedDesignMember = (ConnectedDesignMember)topologicalMember.RelatedBeam;
            var designMember = connectedDesignMember.DesignMember;
            // Runs along the whole design member, while lengthOnElement restarts for each
            // IMember1D. With a first member of length 4 and a second with elements 2 and 3, a
            // node at 0.5 on the last element gets 3.5 on its member and 7.5 on the design member.
            double lengthOnMember = 0;
            foreach (var member in designMember.Members.OfType<IMember1D>())
            {
                double lengthOnElement = 0;
                foreach (var element in member.Elements1D)
                {
                    var elementLength = GeomOperation.GetLength(element.LineSegment);
                    foreach (var node in _nodes)
                    {
                        double positionOnNode = 0;
                        // positionOnNode is a fraction of the element, as its product with
                        // elementLength shows.
                        if (!GeomOperation.IsPointOnSegment(element.LineSegment, node.Point3D,
                                ref positionOnNode)) continue;
                        // Own or foreign is decided by design member Id, so nodes of other
                        // topological members on the same design member count as own.
                        var memberNode = designMember.Id == node.DesignMember.Id;
                        if (!memberNode)
                        {
                            _nodeUseCount[node.Id] = GetNodeUseCount(node) + 1;
                        }

                        yield return new CandidateNode
                        {
                            AbsolutePositionOnMember = positionOnNode * (elementLength) + lengthOnElement,
                            PositionOnDesignMember = positionOnNode * (elementLength) + lengthOnMember,
                            FoundOnElement = element,
                            FoundOnMember = member,
                            RelativeElementPosition = positionOnNode,
                            Node = node,
                            IsMemberNode = memberNode
                        };
                    }

                    lengthOnMember += elementLength;
                    lengthOnElement += elementLength;
                }
            }
        }

        private static IEnumerable<Node> GetNodes(ITopologicalMember topologicalMember)
        {
            // Stays -1 without a ConnectionPoint. Matching is by point Id, not coordinates.
            int connectionPointNodeId = -1;
            if (topologicalMember.RelatedBeam.ConnectionPoint != null)
            {
                connectionPointNodeId = GetPoint3DId(topologicalMember.RelatedBeam.ConnectionPoint);
            }

            var connectedDesignMember = (ConnectedDesignMember)topologicalMember.RelatedBeam;
            var designMember = connectedDesignMember.DesignMember;
            foreach (var member in designMember.Members.OfType<IMember1D>())
            {
                var memberElementsCount = member.Elements1D.Count;
                for (int i = 0; i < memberElementsCount; i++)
                {
                    var element = member.Elements1D[i];
                    var lineSegment = element.LineSegment;
                    // Of a member with three elements, only the start of the first and the end of
                    // the last are outside; every joint between elements is inside.
                    yield return new Node
                    {
                        Element = element,
                        Point3D = lineSegment.StartPoint,
                        TopologicalMember = topologicalMember,
                        IsSegmentEndPoint = false,
                        IsConnectionPoint = connectionPointNodeId == GetPoint3DId(lineSegment.StartPoint),
                        DesignMember = designMember,
                        IsInsideOfMember = i > 0
                    };
                    yield return new Node
                    {
                        Element = element,
                        Point3D = lineSegment.EndPoint,
                        TopologicalMember = topologicalMember,
                        IsSegmentEndPoint = true,
                        IsConnectionPoint = connectionPointNodeId == GetPoint3DId(lineSegment.EndPoint),
                        DesignMember = designMember,
                        IsInsideOfMember = i < memberElementsCount - 1
                    };
                }
            }
        }

        private static int GetPoint3DId(IPoint3D point)
        {
            return point.Id;
        }


        public struct Node
        {
            public IPoint3D Point3D;
            public IElement1D Element;
            public ITopologicalMember TopologicalMember;
            public bool IsSegmentEndPoint;
            public bool IsConnectionPoint;
            public IDesignMember DesignMember;
            public bool IsInsideOfMember;

            /// <summary>
            /// Comes from the point, so the two nodes at a joint of adjacent elements share one Id.
            /// </summary>
            public int Id
            {
                get { return GetPoint3DId(this.Point3D); }
            }
        }

        public struct CandidateNode
        {
            public Node Node;
            /// <summary>
            /// Distance from the design member's start; the comparer uses it to rank candidates.
            /// </summary>
            public double PositionOnDesignMember;
            /// <summary>
            /// Distance from the start of FoundOnMember.
            /// </summary>
            public double AbsolutePositionOnMember;
            public double RelativeElementPosition;
            public IElement1D FoundOnElement;
            public IMember1D FoundOnMember;
            public bool IsMemberNode;
        }
    }
}
