using System.Linq;
using CI.ApplicationSettings.PreDesign;
using CI.Geometry3D;
using CI.StructModel.Libraries.Material;
using SyneLin.ConnectionBuilder;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.PDesign;
using SyneLin.Connections.Wrapper;
using SyneLin.WsLibCssService;
using Xunit;
using Point3D = CI.Geometry3D.Point3D;

namespace ZalveVan.Tests.Part008
{
    public class StiffenerStrategyTests
    {
        /// <summary>The pre-design settings the host hands in, rounding to millimetres.</summary>
        private sealed class MetricSettings : IPDSettings
        {
            public double GetStepSize_in() => 0.00635;
            public double GetMinSize_in() => 0.003175;
            public double GetStepSize_mm() => 0.005;
            public double GetMinSize_mm() => 0.003;
            public PreferredRounding GetPreferedRounding() => PreferredRounding.EuropeanUnits;
            public double GetGussetIws() => 1.0;
        }

        private static readonly MatSteel Steel = new MatSteel { Name = "S355", fy = 355e6, fu = 490e6 };

        /// <summary>A column (operation 0) of two plates, and the stiffener plate of operation 9 welded to its web by a 0.2 m weld.</summary>
        private static (ConnectionModel model, Plate stiffener, StiffenerData data) Column(double webThickness, double flangeThickness)
        {
            var model = new ConnectionModel();
            var column = new ConnectedBeam(model) { Id = 1, Name = "C1" };
            var web = new Plate { Id = 3, Name = "C1-w", Thickness = webThickness, Material = Steel, PartType = ConnectionPartType.Beam, Owner = column };
            column.Plates[1] = new Plate { Id = 2, Name = "C1-f", Thickness = flangeThickness, Material = Steel, PartType = ConnectionPartType.Flange, Owner = column };
            column.Plates[3] = web;
            model.Beams.Add(1, column);
            var stiffener = new Plate { Id = 5, Name = "STIFF1", Thickness = 0.02, Material = Steel, PartType = ConnectionPartType.Stiffener };
            model.Plates.Add(5, stiffener);
            var data = new StiffenerData { OperationId = 9, MemberOperationId = 1 };
            model.Welds.Add(7, Weld(7, 9, stiffener, web, 0.2));
            return (model, stiffener, data);
        }

        private static ConnectionWeld Weld(int id, int operationId, IWeldable first, IWeldable second, double length)
        {
            var line = new PolyLine3D();
            line.Add(new LineSegment3D(new Point3D(0, 0, 0), new Point3D(length, 0, 0)));
            return new ConnectionWeld { Id = id, OperationId = operationId, Name = "W" + id, Material = new MatSteel { Name = "E70" }, WeldType = WeldTypeCode.DoubleFillet, Welded = new[] { first, second }, WeldGeometry = new WeldGeometry { CenterLine = line } };
        }

        private static StiffenerData Design(ConnectionModel model, StiffenerData data, CodeType code)
        {
            using (var engine = new ScriptEngineFactory().CreateScriptEngine(null, model))
            {
                var design = (PDDesignData)new StiffenerStrategy(new MetricSettings()).Design(new PDInput(model, new StiffenerParamWrp(engine, data), code), PreDesignType.Predesign);
                return (StiffenerData)design.Single();
            }
        }

        /// <summary>EN 1993-1-8 fillet weld strength of S355 (fu 490 MPa, betaW 0.9).</summary>
        private static readonly double FilletStrengthEN = 490e6 / (System.Math.Sqrt(3) * 0.9 * 1.25);

        [Fact]
        public void StiffenerPreDesignTakesItsMembersPlateThicknessAndSizesItsWelds()
        {
            var (model, stiffener, data) = Column(0.0101, 0.008);
            var designed = Design(model, data, CodeType.EN);

            // The member's thickest plate (of the beam kind: 10.1 mm) to whole millimetres, set on the stiffener plate too.
            Assert.Equal(0.010, designed.Thickness, 9);
            Assert.Equal(0.010, stiffener.Thickness, 9);
            // The weld carries the weaker joined plate's yield force: 10 mm x 355 MPa on two fillets.
            Assert.Equal(0.010 * 355e6 / (2 * FilletStrengthEN), designed.Weld.Thickness, 9);
            Assert.Equal("E70", designed.Weld.PartsMaterialType);
        }

        [Fact]
        public void StiffenerPreDesignRules()
        {
            // A plate-kind plate of the member wins over thicker beam-kind ones.
            var (model, _, data) = Column(0.02, 0.008);
            model.Beams[1].Plates[5] = new Plate { Id = 4, Thickness = 0.006, Material = Steel, PartType = ConnectionPartType.Plate, Owner = model.Beams[1] };
            Assert.Equal(0.006, Design(model, data, CodeType.EN).Thickness, 9);

            // Of the stiffener's welds the largest size is kept (to the web, not the thinner
            // flange); welds of other operations and welds joining no stiffener are not sized.
            (model, var stiffener, data) = Column(0.012, 0.008);
            var soft = new Plate { Id = 6, Thickness = 0.05, Material = new MatSteel { Name = "S235", fy = 235e6, fu = 360e6 } };
            model.Welds.Add(8, Weld(8, 9, stiffener, model.Beams[1].Plates[1], 0.1));
            model.Welds.Add(10, Weld(10, 4, stiffener, soft, 0.1));
            model.Welds.Add(11, Weld(11, 9, model.Beams[1].Plates[3], soft, 0.1));
            Assert.Equal(0.012 * 355e6 / (2 * FilletStrengthEN), Design(model, data, CodeType.EN).Weld.Thickness, 9);

            // A code that keeps no parts' material leaves it empty; a code with no fillet weld rule sizes none.
            (model, _, data) = Column(0.01, 0.008);
            var chinese = Design(model, data, CodeType.CHN);
            Assert.Null(chinese.Weld.PartsMaterialType);
            Assert.Equal(0.0, chinese.Weld.Thickness);

            // AISC sizes with the E70 strength (phi 0.75 x 0.6 x 482.6 MPa).
            (model, _, data) = Column(0.01, 0.008);
            Assert.Equal(0.01 * 355e6 / (2 * 0.75 * 0.6 * 482.6e6), Design(model, data, CodeType.AISC360_2010).Weld.Thickness, 9);

            // The working-point step takes the members of operations before the stiffener's (a column
            // of a later one is not preferred): of beams only, the first is stiffened and faces the
            // next; it takes the stiffened member's plate steel.
            (model, _, data) = Column(0.01, 0.008);
            ((ConnectedBeam)model.Beams[1]).OperationId = 1;
            model.Beams.Add(2, new ConnectedBeam(model) { Id = 2, OperationId = 2 });
            var vertical = new Matrix44(new Point3D(0, 0, 0), new Vector3D(0, 0, 1), new Vector3D(1, 0, 0), new Vector3D(0, 1, 0));
            model.Beams.Add(3, new ConnectedBeam(model) { Id = 3, OperationId = 12, LCS = vertical });
            using (var engine = new ScriptEngineFactory().CreateScriptEngine(null, model))
            {
                new StiffenerStrategy(new MetricSettings()).Design(new PDInput(model, new StiffenerParamWrp(engine, data), CodeType.EN), PreDesignType.WorkingPointCheck);
            }
            Assert.Equal("BeamByOperationId(1)", data.ConnectedObjectId);
            Assert.Equal("BeamByOperationId(2)", data.ConnectedPartId);
            Assert.Equal("Plate: S355", data.PlateSteel);
            Assert.Equal("Plate: S355", data.Weld.PartsMaterialType);
            Assert.Equal(0.0, data.BearingToStiffenerDistance);

            // Parameters of another operation give no design.
            Assert.Null(new StiffenerStrategy(new MetricSettings()).Design(new PDInput(model, new object(), CodeType.EN), PreDesignType.Predesign));
        }
    }
}
