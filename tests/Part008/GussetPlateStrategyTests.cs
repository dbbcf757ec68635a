using System.Linq;
using CI.ApplicationSettings.PreDesign;
using CI.Geometry2D.Characteristics;
using CI.Geometry3D;
using CI.StructModel.Libraries.CrossSection;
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
    public class GussetPlateStrategyTests
    {
        /// <summary>The pre-design settings the host hands in: metric steps of 5 mm, the welds carrying the member's full yield force.</summary>
        private sealed class MetricSettings : IPDSettings
        {
            public double GetStepSize_in() => 0.00635;
            public double GetMinSize_in() => 0.003175;
            public double GetStepSize_mm() => 0.005;
            public double GetMinSize_mm() => 0.003;
            public PreferredRounding GetPreferedRounding() => PreferredRounding.EuropeanUnits;
            public double GetGussetIws() => 1.0;
        }

        [Fact]
        public void GussetIsDesignedFromItsMemberAndPlates()
        {
            var model = new ConnectionModel();
            var steel = new MatSteel { Name = "S355", fy = 355e6, fu = 490e6 };
            var beam = new ConnectedBeam(model) { Id = 1, Name = "B1", CrossSection = new CrossSection { CssCharact = new Characteristics { A = 0.004 } } };
            beam.Plates[3] = new Plate { Name = "B1-w", Thickness = 0.01, Material = steel, PartType = ConnectionPartType.Web, Owner = beam };
            model.Beams.Add(1, beam);
            var gusset = new Plate { Id = 5, Name = "G1", Thickness = 0.012, Material = steel };
            var cutPlate = new Plate { Id = 6, Name = "P1", Thickness = 0.01, Material = steel };
            model.Plates.Add(5, gusset);
            model.Plates.Add(6, cutPlate);
            var data = new GussetData { OperationId = 5, MemberOperationId = 1, CutPlateName = "P1" };
            var line = new PolyLine3D();
            line.Add(new LineSegment3D(new Point3D(0, 0, 0), new Point3D(0.3, 0, 0)));
            model.Welds.Add(7, new ConnectionWeld { Id = 7, WeldType = WeldTypeCode.DoubleFillet, Param = data.DoubleFilletWeld, Welded = new IWeldable[] { gusset, cutPlate }, WeldGeometry = new WeldGeometry { CenterLine = line } });

            using (var engine = new ScriptEngineFactory().CreateScriptEngine(null, model))
            {
                var strategy = new GussetPlateStrategy(new MetricSettings());
                var design = (PDDesignData)strategy.Design(new PDInput(model, new GussetParamWrp(engine, data), CodeType.EN), PreDesignType.WorkingPointCheck);
                var designed = (GussetData)design.Single();

                // The working-point check sets the metric cut and the welds' kinds of a member that is no column.
                Assert.Equal(0.2, designed.CutTopLength);
                Assert.Equal(0.15, designed.CutBottom);
                Assert.Equal(WeldTypeCode.Type2, designed.FilletWeld.WeldTypeCode);
                Assert.Equal("Material: S355", designed.ConnectingPart);
                // 0.004 m2 x 355 MPa = 1.42 MN over 0.01 m x 1.5 x 355 MPa: 0.2667 m, rounded up to 5 mm.
                Assert.Equal("0.27", designed.Weld);
                // EN: 490 MPa / (sqrt 3 x 0.9 x 1.25) = 251.5 MPa on two fillets 0.3 m long.
                Assert.Equal(1.42e6 / (2 * 0.3 * 490e6 / (System.Math.Sqrt(3) * 0.9 * 1.25)), designed.DoubleFilletWeld.Size, 9);
                // No weld has the fillet weld's parameters: its size stays.
                Assert.Equal(0.0, designed.FilletWeld.Size);

                // A code with no fillet weld rule keeps the size; AISC sizes it with E70 metal.
                data.DoubleFilletWeld.Size = 0.005;
                strategy.Design(new PDInput(model, new GussetParamWrp(engine, data), CodeType.CHN), PreDesignType.Predesign);
                Assert.Equal(0.005, data.DoubleFilletWeld.Size);
                strategy.Design(new PDInput(model, new GussetParamWrp(engine, data), CodeType.AISC), PreDesignType.Predesign);
                Assert.Equal(1.42e6 / (2 * 0.3 * 0.75 * 0.6 * 482.6e6), data.DoubleFilletWeld.Size, 9);

                // Parameters of another operation give no design.
                Assert.Null(strategy.Design(new PDInput(model, new object(), CodeType.EN), PreDesignType.Predesign));
            }
        }
    }
}
