using System;
using System.Collections.Generic;
using AnalysisModelCreatorConnection;
using CI.DataModel;
using CI.Geometry3D;
using CI.StructModel.CodeEditions;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.Material.CHN;
using CI.StructModel.Libraries.Material.RUS;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionBasicTypes.SharedSettings;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using SyneLin.ConnectionCalculator;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.MprlModel.Material.CHN;
using SyneLin.WsLibCssService;
using Xunit;
using Point3D = CI.Geometry3D.Point3D;
using ZalveVan.Tests.CheckCalculatorEN;
using ZalveVan.Tests.Part038;

namespace ZalveVan.Tests.Part003
{
    public class CodeBridgeFactoryTests
    {
        private sealed class DefaultSettings : ISteelSettingsProvider
        {
            public T Get<T>() where T : Steel => Activator.CreateInstance<T>();
        }

        [Fact]
        public void FactoryGivesEachCodesBridge()
        {
            var editions = new CodeEditionData { SteelEdition = SteelCodeEdition.AmericanLrfd16 };
            var expected = new Dictionary<CodeType, Type>
            {
                [CodeType.EN] = typeof(CodeBridgeEN), [CodeType.AISC] = typeof(CodeBridgeAISC), [CodeType.CSA] = typeof(CodeBridgeCAN),
                [CodeType.AS] = typeof(CodeBridgeAUS), [CodeType.IND] = typeof(CodeBridgeIND), [CodeType.HK] = typeof(CodeBridgeHKG),
                [CodeType.CHN] = typeof(CodeBridgeCHN), [CodeType.SNIP] = typeof(CodeBridgeRUS),
            };
            foreach (var pair in expected)
            {
                Assert.IsType(pair.Value, CodeBridgeFactory.CreateCodeBridge(pair.Key, new DefaultSettings(), editions, 0));
            }

            // Only check type 6 (horizontal tying) gives the EN bridge gamma_Mu for gamma_M2; a code with no bridge throws.
            var bolt = new BoltData { Fub = 800e6, TensionArea = 245e-6 };
            Assert.Equal(0.9 * 800e6 * 245e-6 / 1.25, CodeBridgeFactory.CreateCodeBridge(CodeType.EN, new DefaultSettings(), editions, 0).BoltTensionResistance(bolt, null, null), 6);
            Assert.Equal(0.9 * 800e6 * 245e-6 / 1.1, CodeBridgeFactory.CreateCodeBridge(CodeType.EN, new DefaultSettings(), editions, 6).BoltTensionResistance(bolt, null, null), 6);
            Assert.ThrowsAny<Exception>(() => CodeBridgeFactory.CreateCodeBridge(CodeType.EC8, new DefaultSettings(), editions, 0));
        }

        private sealed class SteelQ235 : MatSteel, IMatSteelCHN
        {
            public double GetDesignYieldStrengthFromTable(double thickness) => thickness <= 0.016 ? 215e6 : 205e6;
        }

        private sealed class ElectrodeCHN : ModelItem, IWeldingMaterialCHN
        {
            public double Fu { get; set; } = 420e6;
            public WeldLoadTypeCHN Loading { get; set; }
        }

        private static WeldData FilletBetween(IMatrix44 lcs1, IMatrix44 lcs2, IMaterial consumable)
        {
            return new WeldData
            {
                Weld = new Weld { Material = new WeldMaterial { WeldingMaterial = consumable } },
                ConnectedParts = new IWeldable[] { new JointPlate { UniqueId = 1, LCS = lcs1 }, new JointPlate { UniqueId = 2, LCS = lcs2 } },
            };
        }

        [Fact]
        public void ChineseBridgeGivesGB50017Values()
        {
            var bridge = new CodeBridgeCHN(new SteelCHN());
            var bolt = JointModel.Bolt(1, 0, 0, fub: 1000e6, fyb: 900e6);
            bolt.Properties.GradeName = "10.9";
            var data = new BoltData { Fub = 1000e6, Fyb = 900e6, GrossArea = 314.16e-6, TensionArea = 245e-6, Connector = bolt };

            Assert.Equal(310e6 * 314.16e-6, bridge.BoltShearResistance(false, data), 6);
            Assert.Equal(500e6 * 245e-6, bridge.BoltTensionResistance(data, null, null), 6);
            Assert.Equal(155e3, bridge.BoltPreloadForce(data, 0.45), 6);
            data.IsPreloadedBolt = true;
            Assert.Equal(0.8 * 155e3, bridge.BoltTensionResistance(data, null, null), 6);
            data.IsPreloadedBolt = false;
            data.IsAnchor = true;
            Assert.Equal(900e6 * 245e-6 / 1.4, bridge.BoltTensionResistance(data, null, null), 6);

            // Design strength from the steel's table: Q235 up to 16 mm 215 MPa, a steel of another code is refused.
            var q235 = new SteelQ235 { fy = 235e6, fu = 370e6 };
            Assert.Equal(215e6, bridge.GetDesignYieldStrength(q235, 0.010), 3);
            Assert.Equal(205e6 / 235e6, bridge.GetMaterialSafetyFactorForYieldStrength(q235, 0.020), 9);
            Assert.ThrowsAny<Exception>(() => bridge.GetDesignYieldStrength(new MatSteel { fy = 235e6 }, 0.010));

            // beta_f 1.22 for a right-angled fillet under static load; 1.0 under direct dynamic load or at an oblique angle.
            var flat = new Matrix44(new Point3D(0, 0, 0), new Vector3D(1, 0, 0), new Vector3D(0, 1, 0), new Vector3D(0, 0, 1));
            var upright = new Matrix44(new Point3D(0, 0, 0), new Vector3D(1, 0, 0), new Vector3D(0, 0, 1), new Vector3D(0, -1, 0));
            var oblique = new Matrix44(new Point3D(0, 0, 0), new Vector3D(1, 0, 0), new Vector3D(0, 0.5, Math.Sqrt(0.75)), new Vector3D(0, -Math.Sqrt(0.75), 0.5));
            Assert.Equal(1.0 / (1.22 * 1.22), bridge.WtypeC1(FilletBetween(flat, upright, new ElectrodeCHN())), 9);
            Assert.Equal(1.0, bridge.WtypeC1(FilletBetween(flat, upright, new ElectrodeCHN { Loading = WeldLoadTypeCHN.Dynamic })), 9);
            Assert.Equal(1.0, bridge.WtypeC1(FilletBetween(flat, oblique, new ElectrodeCHN())), 9);
        }

        [Fact]
        public void IndianBridgeReducesBoltShearBy125PerMilPerMmOfPacking()
        {
            var bridge = new CodeBridgeIND(new SteelIND());
            var data = new BoltData { Fub = 800e6, Connector = JointModel.Bolt(1, 0, 0), ConnectorGripLength = 0.05 };
            data.AllConnectedPlatesConnector[1] = new List<IPlate> { new JointPlate { UniqueId = 10 }, new JointPlate { UniqueId = 11, Thickness = 0.008 } };
            double unpacked = bridge.BoltShearResistance(false, data);
            data.FillerPlatesIDs.Add(11);

            // IS 800 10.3.3.3: beta_pk = 1 - 0.0125 t_pk, t_pk in mm: 8 mm of packing gives 0.9.
            Assert.Equal(0.9, bridge.BoltShearResistance(false, data) / unpacked, 9);
        }

        private sealed class SteelC255 : MatSteel, IMatSteelRUS
        {
            public double GammaOVfy => 1.1;
            public double GammaM => 1.025;
        }

        private sealed class ElectrodeRUS : ModelItem, IWeldingMaterialRUS
        {
            public double Fu => 410e6;
            public WeldingTypeSNIP WeldingType => WeldingTypeSNIP.Manual;
            public WeldPositionSNIP GetWeldPosition() => WeldPositionSNIP.Flat;
        }

        [Fact]
        public void RussianBridgeGivesSP16Values()
        {
            var settings = new SteelRU();
            settings.Calculation.Analysis.CodeFactors.ServiceFactorGammaC = 0.95;
            var bridge = new CodeBridgeRUS(settings);
            var data = new BoltData { Fub = 800e6, Fyb = 640e6, BoltAssemblyName = "M20 8.8", FastenersCount = 4, GrossArea = 314.16e-6, TensionArea = 245e-6, Diameter = 0.020, BoreHole = 0.023 };

            // Rbs 0.4 fu, class B bolts in a group gamma_b 0.9; Rbt 0.5 fu; both times gamma_c.
            Assert.Equal(0.4 * 800e6 * 314.16e-6 * 0.9 * 0.95, bridge.BoltShearResistance(false, data), 6);
            Assert.Equal(0.5 * 800e6 * 245e-6 * 0.95, bridge.BoltTensionResistance(data, null, null), 6);
            Assert.Equal(0.7 * 800e6 * 245e-6, bridge.BoltPreloadForce(data, 0.35), 6);

            // Three preloaded bolts through the same two plates: gamma_b 0.8; a 3 mm clearance: gamma_h 1.17.
            var plates = new List<IPlate> { new JointPlate { UniqueId = 10 }, new JointPlate { UniqueId = 11 } };
            for (int id = 1; id <= 3; id++)
            {
                data.AllConnectors[id] = JointModel.Bolt(id, 0.07 * id, 0);
                data.AllConnectedPlatesConnector[id] = plates;
            }
            Assert.Equal(0.8 * 0.95 / 1.17, bridge.FactorPreloadBoltFrictionSide(data, 0.35), 9);

            // gamma_c / gamma_m on the steel's yield strength; overstrength only where asked for.
            var c255 = new SteelC255 { fy = 245e6, fu = 370e6 };
            Assert.Equal(245e6 * 0.95 / 1.025, bridge.GetDesignYieldStrength(c255, 0.010), 3);
            Assert.Equal(1.1, bridge.CapacityCoefficient(c255, true, null));
            Assert.Equal(1.0, bridge.CapacityCoefficient(c255, false, null));

            // A manual fillet weld: min(beta_f Rwf, beta_z Rwz) with Rwf = 0.55 Rwun / 1.25, Rwz = 0.45 Run, 10 mm off its length.
            var weld = new WeldData { Fuw = 410e6, ConnectedMatFu = 370e6, Size = 0.006, Length = 0.2, Weld = new Weld { Material = new WeldMaterial { WeldingMaterial = new ElectrodeRUS() } } };
            double lw = 0.19 / 0.2;
            Assert.Equal(Math.Min(0.7 * 0.55 * 410e6 / 1.25, 1.0 * 0.45 * 370e6) * lw * 0.95 * Math.Sqrt(2), bridge.WeldSigmaLimit(weld), 3);
            weld.Weld = new Weld { Material = new WeldMaterial { WeldingMaterial = new ElectrodeCHN() } };
            Assert.Throws<ArgumentException>(() => bridge.WeldSigmaLimit(weld));
        }
    }
}
