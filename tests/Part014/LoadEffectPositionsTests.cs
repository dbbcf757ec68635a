using System.Linq;
using CI.Common.CheckMember;
using CI.Geometry3D;
using CI.StructModel.Structure;
using SyneLin.BimToConnections.Service;
using SyneLin.Connections.Topology;
using Xunit;

namespace ZalveVan.Tests.Part014
{
    public class LoadEffectPositionsTests
    {
        private static Point3D P(int id, double x, double z) => new Point3D(x, 0, z) { Id = id };

        private static (TopologicalMember, Member1D) Member(int id, bool continuous, IPoint3D joint, params IPoint3D[] points)
        {
            var member = new Member1D { Id = id };
            for (int i = 0; i + 1 < points.Length; i++)
            {
                member.Elements1D.Add(new Element1D { Id = (10 * id) + i, LineSegment = new LineSegment3D { StartPoint = points[i], EndPoint = points[i + 1] } });
            }

            var designMember = new DesignMember { Id = id };
            designMember.Members.Add(member);
            var connected = new ConnectedDesignMember { DesignMember = designMember, ConnectionPoint = joint };
            connected.Members.Add(new ConnectedElementDescriptor { Member1D = member, IsInside = continuous });
            return (new TopologicalMember { TopologicalId = id, IsContinuous = continuous, RelatedBeam = connected }, member);
        }

        [Fact]
        public void BeamEndIsReadAtTheJointAndTheColumnOnBothSidesOfIt()
        {
            var joint = P(2, 0, 3);
            var (column, columnMember) = Member(1, true, joint, P(1, 0, 0), joint, P(3, 0, 6));
            var (beam, beamMember) = Member(2, false, joint, joint, P(4, 2, 3), P(5, 4, 3));
            var positions = new LoadEffectPositions(new[] { column, beam });

            var beamEnd = Assert.Single(positions.GetMemberIdents(beam));
            Assert.Same(beamMember, beamEnd.Member);
            Assert.Same(beamMember.Elements1D[0], beamEnd.Element);
            Assert.False(beamEnd.IsEnd);
            Assert.Equal(0, beamEnd.PositionOnMember, 9);

            var sides = positions.GetMemberIdents(column).ToList();
            Assert.Equal(2, sides.Count);
            Assert.True(sides[0].IsEnd);
            Assert.Same(columnMember.Elements1D[0], sides[0].Element);
            Assert.Equal(3 - 1e-4, sides[0].PositionOnMember, 9);
            Assert.False(sides[1].IsEnd);
            Assert.Same(columnMember.Elements1D[1], sides[1].Element);
            Assert.Equal(3 + 1e-4, sides[1].PositionOnMember, 9);
            Assert.Equal(1e-4, sides[1].RelativePositionOnElement, 9);
        }
    }
}
