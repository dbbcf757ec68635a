// The joints' calculator. It stands in for the outside joint-calculation library's finite-element
// engine (not rebuilt here) that the joint would be handed to: it checks the built joint by the
// rules of EN 1993-1-8 and hands the outcome back as the program's ConnectionResult: the bolts of
// each plate as an elastic bolt group under the member's shear, axial force and the moment of the
// shear's lever arm (the gap), and the plates' shear stress; each bolt's shear, tension and bearing
// on the plates and the member's web, and the fillet welds (the directional method), go to the EN
// check calculator's BoltCalculatorEN and WeldCalculatorEN.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CI.Analysis;
using CI.Geometry3D;
using CI.StructModel.Libraries.Material;
using ConModeler.ConnectionPlugIn;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheckEN;
using Pelvilor.CalcController.MezzanineFloors;
using SyneLin.Connections.Data;
using SyneLin.ConnectionService.Model;
using SyneLin.Connections.Model;
using SyneLin.OpenModel;
using Material = SyneLin.OpenModel.Material.Material;
using MatSteel = CI.StructModel.Libraries.Material.MatSteel;
using BoltAssembly = SyneLin.OpenModel.BoltAssembly;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;

namespace Pelvilor.CalcController.ConnectionBuilder
{
    internal sealed class Calculator
    {
        private const double LimitPlasticStrain = 0.05;
        private static readonly SteelEN Settings = new SteelEN();

        private Calculator(CultureInfo culture)
        {
            Culture = culture;
        }

        public CultureInfo Culture { get; }

        public static Calculator Create(CultureInfo culture)
        {
            return new Calculator(culture);
        }

        /// <summary>Readies the joint engine; the textbook checks need nothing loaded.</summary>
        public static void Initialize()
        {
        }

        /// <summary>
        /// Each bolt's utilisation is the largest of its shear, bearing, tension and interaction
        /// checks; the bolts' summaries pass when every bolt does.
        /// </summary>
        public static void ReEvaluateBoltsCheck(IEnumerable<BoltCheckResData> bolts, IEnumerable<SummaryCheckResData> summaries)
        {
            foreach (var bolt in bolts)
            {
                bolt.MaxUnityCheck = new[] { bolt.UnityCheckShearMax, bolt.UnityCheckBearing, bolt.UnityCheckTension, bolt.InteractionTensionShear }.Max();
                bolt.CheckStatus = bolt.MaxUnityCheck <= 1.0;
            }

            foreach (var summary in summaries)
            {
                summary.CheckStatus = bolts.All(b => b.CheckStatus);
            }
        }

        public ConnectionResult DoConnectionCalculation(CustConnectionInput input, List<CalcCaseData> cases, bool enableReport, int connectionId, string reportMpaPath)
        {
            var results = new CheckResultsData();
            var plates = input.ConnectionData.Operations.Select(o => o.Value).OfType<FinPlateData>().ToList();
            foreach (var plate in plates)
            {
                int memberId = int.Parse(plate.Member1, CultureInfo.InvariantCulture);
                int platesOnMember = plates.Count(p => p.Member1 == plate.Member1);
                BoltAssembly bolt = input.BoltAssemblies[int.Parse(plate.Fastening.FastenerName, CultureInfo.InvariantCulture)];
                Material plateMaterial = input.Materials[int.Parse(plate.PlateMaterialName, CultureInfo.InvariantCulture)];
                CrossSection member = input.CssComponets[int.Parse(input.ConnectionData.BeamProperties.Items[memberId].CrossSectionType, CultureInfo.InvariantCulture)];
                var bolts = BoltPositions(plate.Fastening);

                results.PlatesInfo[plateMaterial.Id] = new PlateInfoResDataInfo { Name = plateMaterial.Name, MaterialFy = plateMaterial.Fy, LimitPlasticStrain = LimitPlasticStrain };

                double maxBolt = 0, maxV = 0, maxN = 0;
                foreach (var calcCase in cases)
                {
                    var forces = calcCase.ForcesOnSegments.Where(f => f.BeamSegmentId == memberId).ToList();
                    double v = forces.Sum(f => f.Qz), n = forces.Sum(f => f.N);
                    double m = forces.Sum(f => f.My) + v * plate.Gap;
                    maxBolt = Math.Max(maxBolt, MaxBoltForce(bolts, n, v, m));
                    maxV = Math.Max(maxV, Math.Abs(v));
                    maxN = Math.Max(maxN, Math.Abs(n));
                }

                double perPlane = maxBolt / platesOnMember;
                BoltCheckResDataExt en = CheckBolt(bolt, plate, plateMaterial, member, platesOnMember, perPlane);
                results.BoltsInfo[bolt.Id] = new BoltInfoResDataInfo { Name = bolt.Name, BoltShearResistance = en.BoltShearResistance, BoltTensionResistance = en.BoltTensionResistance };
                var boltCheck = new BoltCheckResData
                {
                    Name = plate.Name,
                    BoltAssemblyName = bolt.Name,
                    BoltShearForces = new List<double> { perPlane },
                    BoltBearingResistance = en.BoltBearingResistance,
                    UnityCheckShearMax = en.UnityCheckShearMax,
                    UnityCheckBearing = en.UnityCheckBearing
                };
                results.Bolts[results.Bolts.Count + 1] = boltCheck;

                // The plate's gross section in shear over the bolts' height.
                double height = bolts.Max(b => b.Z) - bolts.Min(b => b.Z) + 2 * 0.04;
                double stress = Math.Sqrt(3 * Math.Pow(maxV / platesOnMember / (height * plate.Thickness), 2) + Math.Pow(maxN / platesOnMember / (height * plate.Thickness), 2));
                double strain = stress > plateMaterial.Fy ? (stress - plateMaterial.Fy) / plateMaterial.E : 0;
                results.Plates[results.Plates.Count + 1] = new PlateCheckResData { Name = plate.Name, MaterialName = plateMaterial.Name, Thickness = plate.Thickness, MaxStress = Math.Min(stress, plateMaterial.Fy), MaxStrain = strain, CheckStatus = strain <= LimitPlasticStrain };

                if (plate.PlateWeld != null && plate.PlateWeld.Size > 0)
                {
                    // Two fillets along the plate's height: the shear along them, the axial force across.
                    double area = 2 * plate.PlateWeld.Size * height * platesOnMember;
                    WeldCheckResDataExt weld = CheckWeld(plate, plateMaterial, maxV / area, maxN / area, height);
                    results.Welds[results.Welds.Count + 1] = new WeldCheckResData { MaxUnityCheck = weld.MaxUnityCheck, CheckStatus = weld.CheckStatus };
                }
            }

            results.Summary[0] = new SummaryCheckResData { CheckStatus = results.Plates.Values.All(p => p.CheckStatus) };
            results.Summary[1] = new SummaryCheckResData();
            ReEvaluateBoltsCheck(results.Bolts.Values, new[] { results.Summary[1] });
            results.Summary[2] = new SummaryCheckResData { CheckStatus = results.Welds.Values.All(w => w.CheckStatus) };
            return new ConnectionResult { ConnectionIndex = connectionId, Results = results };
        }

        /// <summary>
        /// A bolt of the plate, by EN 1993-1-8 Table 3.4: through the fin plate(s) and the member's web,
        /// its shear in each plane (one fin plate: one plane; two: the web between them), its thread in
        /// the shear planes and no end distance reducing its bearing.
        /// </summary>
        private static BoltCheckResDataExt CheckBolt(BoltAssembly bolt, FinPlateData plate, Material plateMaterial, CrossSection member, int platesOnMember, double perPlane)
        {
            var fin = new JointPlate(1, plate.Name, plate.Thickness, plateMaterial);
            var web = new JointPlate(2, member.Name, member.WebThickness, member.Material);
            var plates = platesOnMember > 1 ? new List<IOpenConnectorGridPart> { fin, web, fin } : new List<IOpenConnectorGridPart> { fin, web };
            var forces = new BoltInternalForcesShearPlanes(new IInternalForce[] { new InternalForce(0, 0, perPlane, 0, 0, 0) });
            if (platesOnMember > 1)
            {
                forces.Add(new InternalForce(0, 0, -perPlane, 0, 0, 0));
            }

            var result = new BoltCheckResDataExt();
            var calculator = new BoltCalculatorEN(result, Settings);
            calculator.Initialize(new JointBolt(bolt), plates, new KeyValuePair<int, string>(1, "ULS"), forces, new Matrix44(), null, null, null);
            calculator.ExecuteChecks();
            return result;
        }

        /// <summary>The plate's two fillet welds by EN 1993-1-8 4.5.3.2, with the shear v along them and the normal stress n across (half on the throat's normal, half its shear).</summary>
        private static WeldCheckResDataExt CheckWeld(FinPlateData plate, Material plateMaterial, double v, double n, double height)
        {
            var stresses = new WeldStressValuesElements { [0] = new WeldStressValuesElement { SigmaPerpendicular = n / Math.Sqrt(2), Tauy = n / Math.Sqrt(2), Taux = v, ElementArea = height * plate.PlateWeld.Size } };
            var result = new WeldCheckResDataExt();
            var calculator = new WeldCalculatorEN(result, Settings);
            calculator.Initialize(new JointWeld(plate, new JointPlate(1, plate.Name, plate.Thickness, plateMaterial)), stresses, new KeyValuePair<int, string>(1, "ULS"));
            calculator.ExecuteChecks();
            return result;
        }

        /// <summary>Rows mirrored about the centre line where the pattern is symmetric, each row with every column.</summary>
        private static List<(double X, double Z)> BoltPositions(FasteningData fastening)
        {
            var rows = fastening.Rows.Positions.ToList();
            if (fastening.RowsSymmetry == Symmetry.SymmetricUpDown)
            {
                rows = rows.Concat(rows.Select(r => -r)).Distinct().ToList();
            }

            return rows.SelectMany(z => fastening.Cols.Positions.Select(x => (x, z))).ToList();
        }

        /// <summary>A plate (or web) a bolt passes through, as the EN calculator reads it.</summary>
        private sealed class JointPlate : SyneLin.Connections.Model.Plate, IOpenPlate, IOpenConnectorGridPart
        {
            public JointPlate(int id, string name, double thickness, Material material)
            {
                UniqueId = id;
                Name = name;
                Thickness = thickness;
                Material = new MatSteel { fy = material.Fy, fu = material.Fu, E = material.E };
                PartType = SyneLin.Connections.Model.PartType.General;
            }

            public IPlate Plate => this;
            IOpenPlate IOpenConnectorGridPart.Plate => this;
            public IList<IOpenWeld> MyWelds { get; } = new List<IOpenWeld>();
            IRegion3D IOpenPlate.Geometry => null;
        }

        /// <summary>A bolt of the joint, as the EN calculator reads it (its hole 2 mm over its diameter).</summary>
        private sealed class JointBolt : IConnector
        {
            public JointBolt(BoltAssembly bolt)
            {
                Properties = new ConnectorProperties
                {
                    BoltAssemblyName = bolt.Name,
                    GradeName = bolt.BoltGrade.Name,
                    Diameter = bolt.Diameter,
                    BoreHole = bolt.Diameter + 0.002,
                    ConnectorTensileArea = bolt.TensileStressArea,
                    ConnectorGrossArea = Math.PI * bolt.Diameter * bolt.Diameter / 4,
                    fu = bolt.BoltGrade.Fu,
                    fy = bolt.BoltGrade.Fy
                };
            }

            public int UniqueId => 1;
            public int Id => 1;
            public ConnectorProperties Properties { get; }
            public double Length => 0.0;
            public IPoint3D PositionInGrid { get; } = new CI.Geometry3D.Point3D(0, 0, 0);
            public IConnector Clone() => this;
            public ISlottedHoleProperties GetSlottedHoleByPlateId(int plateId) => null;
            public double GetMaxSlottedHoleSizeFactor() => 1.0;
        }

        /// <summary>The fin plate's double fillet weld, as the EN calculator reads it.</summary>
        private sealed class JointWeld : IOpenWeld
        {
            public JointWeld(FinPlateData plate, JointPlate part)
            {
                Name = plate.Name;
                Size = plate.PlateWeld.Size;
                ConnectedParts = new IWeldable[] { part };
            }

            public int UniqueId => 1;
            public string Name { get; }
            public SyneLin.Connections.Data.WeldTypeCode WeldType => SyneLin.Connections.Data.WeldTypeCode.DoubleFillet;
            public double Size { get; }
            public WeldLinePlacemet Placement => WeldLinePlacemet.Centre;
            public WeldMaterial Material => null;
            public IWeldGeometry Geometry => null;
            public IWeldable[] ConnectedParts { get; }
        }

        /// <summary>The largest resultant of the elastic bolt group: N and V shared equally, M by the polar moment.</summary>
        private static double MaxBoltForce(List<(double X, double Z)> bolts, double n, double v, double m)
        {
            double xc = bolts.Average(b => b.X), zc = bolts.Average(b => b.Z);
            double ip = bolts.Sum(b => Math.Pow(b.X - xc, 2) + Math.Pow(b.Z - zc, 2));
            return bolts.Max(b =>
            {
                double fx = n / bolts.Count - (ip > 0 ? m * (b.Z - zc) / ip : 0);
                double fz = v / bolts.Count + (ip > 0 ? m * (b.X - xc) / ip : 0);
                return Math.Sqrt(fx * fx + fz * fz);
            });
        }
    }
}
