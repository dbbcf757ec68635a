using System.Linq;
using CI.DataModel;
using CI.Geometry3D;
using CI.StructModel;
using CI.StructModel.Structure;
using GALVENO.Services.Common;
using StructuralModelTools;
using Xunit;
using OpenConnectedMember = SyneLin.OpenModel.Connection.ConnectedMember;
using OpenConnectionPoint = SyneLin.OpenModel.Connection.ConnectionPoint;
using SteelConnectedMember = CI.StructModel.Structure.SteelStructure.ConnectedMember;

namespace ZalveVan.Tests.Part019
{
    public class ConnectionPointUpdateTests
    {
        private static ServiceInputParam Model(int pointId, params int[] memberIds)
        {
            var param = new ServiceInputParam(new StructuralModel(), null);
            var storage = param.StructuralModel.ContainerStorage;
            storage.GetContainer<IPoint3D>().Add(new Point3D(1, 2, 3) { Id = pointId });
            foreach (int id in memberIds)
            {
                storage.GetContainer<IMember1D>().Add(new Member1D { Id = id });
            }
            storage.GetContainer<IConnectionPoint>();
            return param;
        }

        [Fact]
        public void ConnectionPointsAreRebuiltFromTheOpenModelWithTheBearingMemberFirst()
        {
            var from = Model(10, 1, 2);
            var fromPoint = Extension.CreateConnectionPoint(from.StructuralModel.ContainerStorage.GetContainer<IConnectionPoint>(), 5);
            foreach (int id in new[] { 1, 2 })
            {
                fromPoint.ConnectedMembers().Add(new SteelConnectedMember(fromPoint) { Member = from.StructuralModel.ContainerStorage.GetContainer<IMember1D>().Items[id] });
            }
            var to = Model(10, 1, 2);
            Extension.CreateConnectionPoint(to.StructuralModel.ContainerStorage.GetContainer<IConnectionPoint>(), 99);

            var open = new SyneLin.OpenModel.OpenModel();
            var openPoint = new OpenConnectionPoint { Id = 5, PointRef = new SyneLin.OpenModel.ReferenceElement { Id = 10 }, BearingMember = new SyneLin.OpenModel.ReferenceElement { Id = 2 } };
            openPoint.ConnectedMember.Add(new OpenConnectedMember { MemberRef = new SyneLin.OpenModel.ReferenceElement { Id = 1 }, LocationFlag = 1 });
            openPoint.ConnectedMember.Add(new OpenConnectedMember { MemberRef = new SyneLin.OpenModel.ReferenceElement { Id = 2 }, LocationFlag = 2 });
            open.ConnectionPoint.Add(openPoint);

            new ConnectionPointUpdateIdea().Update(from, to, open);

            var rebuilt = Assert.Single(to.StructuralModel.ContainerStorage.GetContainer<IConnectionPoint>());
            Assert.Equal(5, rebuilt.Id);
            Assert.Equal(3, rebuilt.GetPoint3D().Z);
            Assert.Equal(new[] { 2, 1 }, rebuilt.ConnectedMembers().Select(m => m.Member.Id));
            Assert.Equal(new[] { true, false }, rebuilt.ConnectedMembers().Select(m => m.IsBearing));
            Assert.Equal(2, rebuilt.ConnectedMembers()[0].LocationFlag);
        }
    }
}
