using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using AnalysisModel;
using AnalysisModelCreator;
using CI.Geometry3D;
using CI.StructModel.Structure;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using WelmeVan;
using Xunit;

namespace ZalveVan.Tests.Part003
{
    public class ConnectionAnalysisDispatchTests
    {
        // The plate meshing of GenerateAnalysModel (AddPlateElements) past its plate regions, which read WPF types.
        private sealed class Dispatch : ConnectionAnalysisDispatch
        {
            public void MeshPlates(AnalysisModelK2 model, IList<IMember2D> plates, IList<double> sizes)
            {
                var groups = new Dictionary<int, IList<IMember2D>> { [1] = plates };
                var lineNodes = CreateMeshOnLinesGroups(groups, new Dictionary<int, IMatrix44>(), model, null, sizes, model.Nodes, CancellationToken.None);
                for (int i = 0; i < plates.Count; i++)
                {
                    MeshMember2D(plates[i], model, lineNodes, sizes[i], new Dictionary<IRegion3D, IDictionary<RefinePoint, IList<IPoint3D>>>());
                }
            }
        }

        private static IMember2D Plate(int id, params IPoint3D[] corners)
        {
            var outline = new PolyLine3D(corners.Select((p, i) => (ISegment3D)new LineSegment3D(p, corners[(i + 1) % corners.Length])));
            var member = new Member2D { Id = id };
            member.Elements2D.Add(new Element2D { Id = id, GeometricRegion = new Region3D(outline), Thickness = 0.01 });
            return member;
        }

        [Fact]
        public void PlatesMeetingAtAnEdgeAreMeshedIntoShellsSharingItsNodes()
        {
            IPoint3D a = new Point3D(0.3, 0, 1), b = new Point3D(0.3, 0.2, 1);
            IMember2D first = Plate(7, new Point3D(0, 0, 1), a, b, new Point3D(0, 0.2, 1));
            IMember2D second = Plate(8, a, new Point3D(0.5, 0, 1), new Point3D(0.5, 0.2, 1), b);
            // The shared edge is one segment of both outlines, as the connection's plates hold it.
            first.Elements2D[0].GeometricRegion.Outline.Segments[1] = new LineSegment3D(a, b);
            second.Elements2D[0].GeometricRegion.Outline.Segments[3] = first.Elements2D[0].GeometricRegion.Outline.Segments[1];
            var model = AnalysisModelK2.GetInstance(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));

            // One group meshes at its finest size less 0.0001 (SetMeshSizes): 0.05 and 0.02 give 0.0199.
            new Dispatch().MeshPlates(model, new[] { first, second }, new[] { 0.0199, 0.0199 });

            Assert.Equal(0.06, model.MapStructuralElem2D[7].Sum(e => e.Area), 6);
            Assert.Equal(0.04, model.MapStructuralElem2D[8].Sum(e => e.Area), 6);
            Assert.All(model.FemElements2D, e => Assert.True(e.IdPshell == 7 || e.IdPshell == 8));
            var byId = model.Nodes.ToDictionary(n => n.Id);
            ISet<int> EdgeNodes(int plate) => new HashSet<int>(model.MapStructuralElem2D[plate].SelectMany(e => e.Nodes).Where(n => Math.Abs(byId[n].X - 0.3) < 1e-9));
            // Both meshes end on the edge in the same nodes, no farther apart than the size.
            Assert.Equal(EdgeNodes(7), EdgeNodes(8));
            Assert.True(EdgeNodes(7).Count >= 11);
        }

        // A lug whose member has no supported edges yet, as AddShearIron expects.
        private sealed class LugBeam : ConnectedBeam, IConnectedBeam
        {
            public new IList<SupportedEdge> SupportedEdges => null;
        }

        [Fact]
        public void ShearLugWithoutShearIronData_GetsTheBasePlateAxesAtItsNode()
        {
            var model = new ConnectionModel();
            var basePlate = new Plate { UniqueId = 1, PartType = ConnectionPartType.BasePlate, LCS = new Matrix44() };
            model.Plates[1] = basePlate;
            // A 0.1 m lug hanging down from the plate, away from the plate's origin.
            var lug = new LugBeam { UniqueId = 2, BeamType = BeamType.ShearIron, Length = 0.1,
                LCS = new Matrix44(new Point3D(0.1, 0.05, 0), new Vector3D(0, 0, -1), new Vector3D(0, 1, 0), new Vector3D(1, 0, 0)) };
            model.Beams[2] = lug;
            model.Welds[3] = new ConnectionWeld { Welded = new IWeldable[] { basePlate, lug } };
            var analysis = AnalysisModelK2.GetInstance(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));

            typeof(ConnectionAnalysisDispatch).GetMethod("AddShearIron", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(new Dispatch(), new object[] { analysis, model });

            // The system stands at the lug's mid node with the plate's axes: Z up, X along global X.
            ICord2R cord = Assert.Single(analysis.Cord2Rs);
            Assert.Equal(new[] { 0.1, 0.05, -0.05 }, new[] { cord.PointOrigin.X, cord.PointOrigin.Y, cord.PointOrigin.Z }, new Tol());
            Assert.Equal(new[] { 0.1, 0.05, 0.95 }, new[] { cord.PointZ.X, cord.PointZ.Y, cord.PointZ.Z }, new Tol());
            Assert.Equal(new[] { 1.1, 0.05, -0.05 }, new[] { cord.PointZX.X, cord.PointZX.Y, cord.PointZX.Z }, new Tol());
        }

        [Fact]
        public void ShearNodeUnderABasePlate_GetsThePlateAxes()
        {
            var model = new ConnectionModel();
            model.Plates[1] = new Plate { UniqueId = 1, PartType = ConnectionPartType.BasePlate, LCS = new Matrix44() };
            var analysis = AnalysisModelK2.GetInstance(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
            // Member 2, meshed into no elements yet, is the plate's subsoil.
            analysis.MapSubsoil[1] = new List<int> { 2 };
            analysis.MapStructuralElem2D[2] = new List<IFemElement2D>();

            typeof(ConnectionAnalysisDispatch).GetMethod("AddShearFrictionnSubsoil", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(new Dispatch(), new object[] { analysis, model });

            // The shear node sits 0.01 under the plate and 0.5 back along its X axis; the system there keeps Z up and X along X.
            ICord2R cord = Assert.Single(analysis.Cord2Rs);
            Assert.Equal(new[] { -0.5, 0, 0.99 }, new[] { cord.PointZ.X, cord.PointZ.Y, cord.PointZ.Z }, new Tol());
            Assert.Equal(new[] { 0.5, 0, -0.01 }, new[] { cord.PointZX.X, cord.PointZX.Y, cord.PointZX.Z }, new Tol());
        }

        private sealed class Tol : IEqualityComparer<double>
        {
            public bool Equals(double a, double b) => Math.Abs(a - b) < 1e-9;

            public int GetHashCode(double value) => 0;
        }
    }
}
