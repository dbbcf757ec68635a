// The joints' calculator. It stands in for the outside joint-calculation library's finite-element
// engine (not rebuilt here) that the joint would be handed to: it checks the built joint by the
// textbook rules of EN 1993-1-8 and hands the outcome back as the program's ConnectionResult: the
// bolts of each plate as an elastic bolt group under the member's shear, axial force and the moment
// of the shear's lever arm (the gap), each bolt's shear (Fv,Rd = 0.6 fub As / gM2) and bearing on the
// plate and on the member's web (Fb,Rd = 2.5 ab fu d t / gM2), the plates' shear stress and the
// fillet welds (fu / (sqrt(3) bw gM2)).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ConModeler.ConnectionPlugIn;
using Pelvilor.CalcController.MezzanineFloors;
using SyneLin.Connections.Data;
using SyneLin.ConnectionService.Model;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;

namespace Pelvilor.CalcController.ConnectionBuilder
{
    internal sealed class Calculator
    {
        private const double GammaM2 = 1.25;
        private const double BetaW = 0.8;
        private const double LimitPlasticStrain = 0.05;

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

                double fvRd = 0.6 * bolt.BoltGrade.Fu * bolt.TensileStressArea / GammaM2;
                double fbRdPlate = Bearing(bolt, plateMaterial, plate.Thickness);
                double fbRdWeb = Bearing(bolt, member.Material, member.WebThickness);
                results.BoltsInfo[bolt.Id] = new BoltInfoResDataInfo { Name = bolt.Name, BoltShearResistance = fvRd, BoltTensionResistance = 0.9 * bolt.BoltGrade.Fu * bolt.TensileStressArea / GammaM2 };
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
                double bearingUc = Math.Max(perPlane / fbRdPlate, maxBolt / fbRdWeb);
                double shearUc = perPlane / fvRd;
                var boltCheck = new BoltCheckResData
                {
                    Name = plate.Name,
                    BoltAssemblyName = bolt.Name,
                    BoltShearForces = new List<double> { perPlane },
                    BoltBearingResistance = Math.Min(fbRdPlate, fbRdWeb),
                    UnityCheckShearMax = shearUc,
                    UnityCheckBearing = bearingUc
                };
                results.Bolts[results.Bolts.Count + 1] = boltCheck;

                // The plate's gross section in shear over the bolts' height.
                double height = bolts.Max(b => b.Z) - bolts.Min(b => b.Z) + 2 * 0.04;
                double stress = Math.Sqrt(3 * Math.Pow(maxV / platesOnMember / (height * plate.Thickness), 2) + Math.Pow(maxN / platesOnMember / (height * plate.Thickness), 2));
                double strain = stress > plateMaterial.Fy ? (stress - plateMaterial.Fy) / plateMaterial.E : 0;
                results.Plates[results.Plates.Count + 1] = new PlateCheckResData { Name = plate.Name, MaterialName = plateMaterial.Name, Thickness = plate.Thickness, MaxStress = Math.Min(stress, plateMaterial.Fy), MaxStrain = strain, CheckStatus = strain <= LimitPlasticStrain };

                if (plate.PlateWeld != null && plate.PlateWeld.Size > 0)
                {
                    // Two fillets along the plate's height.
                    double tau = Math.Sqrt(maxV * maxV + maxN * maxN) / platesOnMember / (2 * plate.PlateWeld.Size * height);
                    double uc = tau / (plateMaterial.Fu / (Math.Sqrt(3) * BetaW * GammaM2));
                    results.Welds[results.Welds.Count + 1] = new WeldCheckResData { MaxUnityCheck = uc, CheckStatus = uc <= 1.0 };
                }
            }

            results.Summary[0] = new SummaryCheckResData { CheckStatus = results.Plates.Values.All(p => p.CheckStatus) };
            results.Summary[1] = new SummaryCheckResData();
            ReEvaluateBoltsCheck(results.Bolts.Values, new[] { results.Summary[1] });
            results.Summary[2] = new SummaryCheckResData { CheckStatus = results.Welds.Values.All(w => w.CheckStatus) };
            return new ConnectionResult { ConnectionIndex = connectionId, Results = results };
        }

        /// <summary>k1 = 2.5, ab = min(fub / fu, 1).</summary>
        private static double Bearing(BoltAssembly bolt, Material material, double thickness)
        {
            double alphaB = Math.Min(bolt.BoltGrade.Fu / material.Fu, 1.0);
            return 2.5 * alphaB * material.Fu * bolt.Diameter * thickness / GammaM2;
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
