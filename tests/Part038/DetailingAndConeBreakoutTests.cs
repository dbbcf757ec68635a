using System.Collections.Generic;
using System.Linq;
using CI.Analysis;
using CI.Connections.Data.Detailing;
using CI.Geometry3D;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck;
using PrideZa.ConnectionCheck.CodeSpecificCalculations;
using PrideZa.ConnectionCheck.CodeSpecificCalculations.EN;
using PrideZa.ConnectionCheck.Detailing;
using PrideZa.ConnectionCheck.Detailing.Data;
using PrideZa.ConnectionCheck.GeometricCalculations.ConeBreakoutAreas;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;
using Xunit;

namespace ZalveVan.Tests.Part038
{
    public class DetailingAndConeBreakoutTests
    {
        private sealed class EnSettings : PrideZa.ConnectionBasicTypes.SharedSettings.ISteelSettingsProvider
        {
            public T Get<T>() where T : Steel => (T)(Steel)new SteelEN();
        }

        private static DetailingChecksBolt Detail(IConnector bolt, Grid grid, ConnectorData data)
        {
            IDetailingConstraints constraints = DetailingFactory.CreateConstraints(CodeType.EN, new EnSettings());
            var lcs = CalculatorUtil.ConnectorsGridsLCS(data.Grids);
            var checks = new DetailingChecksBolt(bolt);
            var detailingData = new BoltDetailingData(bolt, grid.Fasteners, grid.ConnectedParts, lcs, data);
            new BoltDetailingCalculator(bolt, detailingData, constraints, new AnchorCheckResDataExt(), checks).ExecuteChecks();
            return checks;
        }

        [Fact]
        public void BoltNearerToThePlateEdgeThanEnMinimumIsReported()
        {
            var plate = new JointPlate { UniqueId = 1, Name = "EP1", Thickness = 0.01, Material = JointModel.Steel(), Geometry = new Region3D(JointModel.Rectangle(0, 0, 0.2, 0.2)) };
            var grid = new Grid { Id = 1 };
            grid.ConnectedParts.Add(new GridPart { Plate = plate });
            Connector nearEdge = JointModel.Bolt(1, 0.02, 0.1), inside = JointModel.Bolt(2, 0.1, 0.1);
            grid.Fasteners.Add(nearEdge);
            grid.Fasteners.Add(inside);
            var data = new ConnectorData { Grids = new[] { grid }, BoltsAndPreloadedBoltsGrids = new[] { grid } };

            DetailingChecksBolt near = Detail(nearEdge, grid, data);
            DetailingChecksBolt ok = Detail(inside, grid, data);

            // EN 1993-1-8 Table 3.3: e >= 1.2 d0 = 1.2 * 22 mm.
            DetailingCheck edge = Assert.Single(near.Results);
            Assert.Equal(DetailingCheckType.Connector2EdgeTooSmall, edge.DetailingCheckType);
            Assert.Equal(0.0264, edge.LimitValue, 6);
            Assert.False(near.AreAllDetailingChecksSatisfying());
            Assert.True(ok.AreAllDetailingChecksSatisfying());
        }

        [Fact]
        public void UnderTensionThePlateThickerThanItsEnDuctilityLimitIsReported()
        {
            var grid = new Grid { Id = 1 };
            grid.ConnectedParts.Add(new GridPart { Plate = new JointPlate { UniqueId = 1, Name = "thin", Thickness = 0.005, Material = JointModel.Steel(), Geometry = new Region3D(JointModel.Rectangle(0, 0, 0.2, 0.2)) } });
            grid.ConnectedParts.Add(new GridPart { Plate = new JointPlate { UniqueId = 2, Name = "thick", Thickness = 0.03, Material = JointModel.Steel(), Geometry = new Region3D(JointModel.Rectangle(0, 0, 0.2, 0.2)) } });
            Connector bolt = JointModel.Bolt(1, 0.1, 0.1);
            grid.Fasteners.Add(bolt);
            var data = new ConnectorData { Grids = new[] { grid }, BoltsAndPreloadedBoltsGrids = new[] { grid } };
            var checks = new DetailingChecksBolt(bolt);
            var result = new BoltCheckResDataExt { BoltTensionForce = 50e3, BoltTensionResistance = 100e3, BoltShearForce = 10e3, BoltShearResistance = 100e3 };
            var detailingData = new BoltDetailingData(bolt, grid.Fasteners, grid.ConnectedParts, CalculatorUtil.ConnectorsGridsLCS(data.Grids), data);
            new BoltDetailingCalculatorEN(bolt, detailingData, DetailingFactory.CreateConstraints(CodeType.EN, new EnSettings()), result, checks).ExecuteChecks();

            // EN 1993-1-8 Table 3.4 note: t <= 0.36 d sqrt(fub / fy) = 0.36 * 20 mm * sqrt(800 / 235).
            DetailingCheck ductility = Assert.Single(checks.Results, r => r.DetailingCheckType == DetailingCheckType.MaximumPlateThicknessForBoltsConsideringDuctility);
            Assert.Equal(0.36 * 0.02 * System.Math.Sqrt(800.0 / 235.0), ductility.LimitValue, 9);
        }

        [Fact]
        public void ConeBreakoutAreaOfAnAnchorGroupNearAnEdgeIsCutByTheEdge()
        {
            var block = new ConcreteBlock { UniqueId = 7, Depth = 0.6, Geometry = new Region3D(JointModel.Rectangle(0, 0, 1, 1)) };
            var grid = new Grid { Id = 3, ConcreteBlock = block, BasePlate = new JointPlate { UniqueId = 9, Thickness = 0.02 }, AnchorTypeData = SyneLin.Connections.Data.AnchorType.WasherPlateRectangular };
            grid.Fasteners.Add(JointModel.Bolt(11, 0.1, 0.45, length: 0.1));
            grid.Fasteners.Add(JointModel.Bolt(12, 0.1, 0.55, length: 0.1));
            var loads = new ConnectorLoadData { LoadCases = { [1] = "LC1" } };
            var forces = new BoltInternalForces();
            foreach (IConnector a in grid.Fasteners)
            {
                forces.BoltsForces[a.UniqueId] = new BoltInternalForcesShearPlanes(new IInternalForce[] { new InternalForce(1e4, 0, 0, 0, 0, 0) });
            }
            loads.BoltInternalForcesLoadCases[1] = forces;
            var lcs = grid.Fasteners.ToDictionary(a => a.UniqueId, a => (IMatrix44)new Matrix44());

            var wrapper = new ConeBreakoutAreasCalculatorWrapper(new List<IOpenAnchorGrid> { grid }, loads, lcs, CodeType.EN, new ConeBreakoutChecksEN());
            wrapper.ExecuteCalculations();
            AnchorGeometryData data = wrapper.GetAnchorGeometryData(grid.Fasteners[0], 1);

            // Squares of 1.5 hef = 0.15 m about each anchor: x from -0.05 (cut at the edge, 0) to
            // 0.25, y from 0.30 to 0.70, so Ac,N = 0.25 * 0.40; one edge nearer than 1.5 hef keeps hef.
            Assert.Equal(0.10, data.Anc, 9);
            Assert.Equal(0.1, data.Heff, 9);
            Assert.Equal(0.0, data.HeffReduction, 9);
            Assert.Equal(0.1, data.CaMin, 9);
            Assert.Equal(2e4, data.Ft, 6);
            Assert.Equal(new[] { 11, 12 }, data.ListOfAncAnchorIDs.OrderBy(i => i));
            // The pry-out cone takes the whole grid unloaded: here the same two anchors.
            Assert.Equal(0.25 * 0.40, data.DefaultAnc, 9);
        }

        [Fact]
        public void EffectiveEmbedmentIsReducedNearThreeEdges()
        {
            // A 0.2 m wide block with one anchor in its corner strip: three edges nearer than 1.5 hef.
            var block = new ConcreteBlock { UniqueId = 8, Depth = 0.6, Geometry = new Region3D(JointModel.Rectangle(0, 0, 0.2, 1)) };
            var grid = new Grid { Id = 4, ConcreteBlock = block, BasePlate = new JointPlate { UniqueId = 10 } };
            grid.Fasteners.Add(JointModel.Bolt(21, 0.1, 0.1, length: 0.2));
            var loads = new ConnectorLoadData { LoadCases = { [1] = "LC1" } };
            loads.BoltInternalForcesLoadCases[1] = new BoltInternalForces { BoltsForces = { [21] = new BoltInternalForcesShearPlanes(new IInternalForce[] { new InternalForce(1e4, 0, 0, 0, 0, 0) }) } };

            var wrapper = new ConeBreakoutAreasCalculatorWrapper(new List<IOpenAnchorGrid> { grid }, loads, new Dictionary<int, IMatrix44> { [21] = new Matrix44() }, CodeType.EN, new ConeBreakoutChecksEN());
            wrapper.ExecuteCalculations();
            AnchorGeometryData data = wrapper.GetAnchorGeometryData(grid.Fasteners[0], 1);

            // EN 1992-4 7.2.1.4 (8): h'ef = cmax / 1.5 = 0.1 / 1.5; the cone's square is cut by three edges.
            Assert.Equal(0.1 / 1.5, data.Heff, 9);
            Assert.Equal(0.2 - 0.1 / 1.5, data.HeffReduction, 9);
            Assert.Equal(0.2 * (0.1 + 0.1), data.Anc, 9);
        }
    }
}
