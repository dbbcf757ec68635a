using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using CI.Geometry3D;
using WelmeVan;
using Xunit;

namespace ZalveVan.Tests.Part004
{
    public class AnalysisModelMesherTests
    {
        private static IList<IPoint3D> Rectangle(double x0, double y0, double x1, double y1)
        {
            return new List<IPoint3D> { new Point3D(x0, y0, 0), new Point3D(x1, y0, 0), new Point3D(x1, y1, 0), new Point3D(x0, y1, 0) };
        }

        [Fact]
        public void PlateWithHoleIsCoveredByElementsInItsPlane()
        {
            var elements = new List<IFemElement2D>();
            var nodes = new List<IPoint3D>();
            var lcs = new Matrix44(new Point3D(0, 0, 5), new Vector3D(1, 0, 0), new Vector3D(0, 1, 0), new Vector3D(0, 0, 1));
            var mesher = new AnalysisModelMesher(0.1, Rectangle(0, 0, 2, 1), elements, nodes, lcs);
            mesher.AddHole(Rectangle(0.8, 0.3, 1.2, 0.7));

            mesher.GenerateMesh();

            var triangles = elements.Cast<FemElement2D>().ToList();
            Assert.Equal(2 - 0.16, triangles.Sum(t => t.Area), 6);
            Assert.All(nodes, n => Assert.Equal(5, n.Z, 9));
            Assert.True(triangles.Count > 200);
            // No element lies in the hole.
            var byId = nodes.Cast<Node>().ToDictionary(n => n.Id);
            Assert.DoesNotContain(triangles, t =>
            {
                double cx = (byId[t.IdNode0].X + byId[t.IdNode1].X + byId[t.IdNode2].X) / 3;
                double cy = (byId[t.IdNode0].Y + byId[t.IdNode1].Y + byId[t.IdNode2].Y) / 3;
                return cx > 0.8 && cx < 1.2 && cy > 0.3 && cy < 0.7;
            });
        }
    }
}
