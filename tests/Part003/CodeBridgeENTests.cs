using AnalysisModelCreatorConnection;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using SyneLin.ConnectionCalculator;
using SyneLin.Connections.Data;
using ZalveVan.Tests.Part038;
using Xunit;

namespace ZalveVan.Tests.Part003
{
    public class CodeBridgeENTests
    {
        /// <summary>An M20 8.8 bolt (EN 1993-1-8 Table 3.4).</summary>
        private static BoltData M20() => new BoltData { GradeName = "8.8", Fub = 800e6, Fyb = 640e6, TensionArea = 245e-6, GrossArea = 314.16e-6, Betap = 1.0 };

        [Fact]
        public void BoltResistancesFollowTheCodesPartialFactors()
        {
            var bridge = new CodeBridgeEN(new SteelEN(), false);

            Assert.Equal(0.9 * 800e6 * 245e-6 / 1.25, bridge.BoltTensionResistance(M20(), null, null), 6);
            Assert.Equal(0.6 * 800e6 * 245e-6 / 1.25, bridge.BoltShearResistance(true, M20()), 6);
            Assert.Equal(0.6 * 800e6 * 314.16e-6 / 1.25, bridge.BoltShearResistance(false, M20()), 6);
            Assert.Equal(800e6 * 245e-6 / 1.25, bridge.BoltPreloadForce(M20(), 0.3), 6);

            // Horizontal tying takes gamma_Mu (1.1) for gamma_M2, the preload keeps gamma_M3.
            var tying = new CodeBridgeEN(new SteelEN(), true);
            Assert.Equal(0.9 * 800e6 * 245e-6 / 1.1, tying.BoltTensionResistance(M20(), null, null), 6);
            Assert.Equal(800e6 * 245e-6 / 1.25, tying.BoltPreloadForce(M20(), 0.3), 6);
        }

        [Fact]
        public void AStraightAnchorOf500MPaTakesK6Of06()
        {
            // EN 1992-4 7.2.2.3.1: k6 = 0.6 for fuk up to 500 MPa; k7 = 0.8 without elongation; gamma_Ms = fu / fy.
            var anchor = new BoltData { GradeName = "5.6", Fub = 500e6, Fyb = 300e6, TensionArea = 245e-6, GrossArea = 314.16e-6, CrossThread = true };
            double shear = new CodeBridgeEN(new SteelEN(), false).AnchorShearResistance(anchor, JointModel.Bolt(1, 0, 0, fub: 500e6, fyb: 300e6), new Grid { AnchorTypeData = AnchorType.Bolt });

            Assert.Equal(0.6 * 500e6 * 245e-6 * 0.8 / (500.0 / 300.0), shear, 6);
        }
    }
}
