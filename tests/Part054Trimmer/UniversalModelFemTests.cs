using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Pelvilor.CalcController.Purlins;
using Pelvilor.CalcController.Universal;
using Pelvilor.Common.Results;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Universal;
using Xunit;

namespace ZalveVan.Tests.Part054Trimmer
{
    [Collection("ProfileCatalogues")]
    public class UniversalModelFemTests : IDisposable
    {
        private readonly string dir = Directory.CreateTempSubdirectory("trimmerfem").FullName;
        private readonly string name = UniversalModelStructuralModelBuilder.CssCalculatedName;

        public UniversalModelFemTests()
        {
            var values = new double[69];
            values[(int)ProfileChar.Iy] = 3e-6;
            values[(int)ProfileChar.Iz] = 1e-7;
            values[(int)ProfileChar.A] = 5e-4;
            // Its loads act in Y and Z, so the member is solved in space and twists: It of a thin C.
            values[(int)ProfileChar.It] = 5.6e-10;
            values[(int)ProfileChar.IyEff] = 1.5e-6;
            values[(int)ProfileChar.IzEff] = 1e-7;
            ProfilesC.GetInstance(CountryCode.Cz)[name] = new ProfileChars { Name = name, Type = ProfileType.C, Values = values };
        }

        public void Dispose()
        {
            ProfilesC.GetInstance(CountryCode.Cz).Remove(name);
            Directory.Delete(dir, true);
        }

        private static Positions P(double x) => new Positions { Position = x };

        // The trimmer's 4 m member with 1 kN at midspan, solved on the FEM: its pressure load case.
        private LoadCaseCombiResults MidspanForce(StiffnessesType stiffness)
        {
            var member = new MemberData
            {
                Id = 1, Name = "T1", X1 = P(0), Y1 = P(0.5), X2 = P(1), Y2 = P(0.5), LevelOfCalculation = 1,
                LoadWidthLeft = new List<ZoneData>(), LoadWidthRight = new List<ZoneData>()
            };
            var data = new UniversalData { CountryCode = CountryCode.Cz, UniversalDataSystem = UniversalDataSystem.Roof, LoadingArea = LoadingArea.CornerX, CalculationSettings = new CalculationSettingsUniversalModel { StiffForDefl = stiffness } };
            data.Geometry.Width = 4;
            data.Geometry.Length = 2;
            data.Geometry.Members.Add(member);
            data.IsLoadForces = true;
            data.PointForces = new List<PointForce> { new PointForce { MemberId = 1, DistanceToPrevious = 2, Value = 1000 } };
            var points = new Dictionary<int, List<MemberImportantPoint>> { { 1, MemberDataHelper.GetMemberImportantPoints(data, member) } };
            var weights = new Dictionary<string, double> { { name, 1000 } };
            IDictionary<int, TypeOfLoadCase> map = new Dictionary<int, TypeOfLoadCase>();

            var param = new UniversalModelStructuralModelBuilder().Build(data, dir, points, weights, ref map);
            new FemService().Calculate(param);
            var service = new UniversalModelFemResultsService();
            service.InitializeResults(param, data);
            var results = new List<BeamResults>();
            IDictionary<int, IDictionary<string, BeamResults>> sw = new Dictionary<int, IDictionary<string, BeamResults>>();
            service.GetResults(ref results, weights, ref sw, map);

            return results.Single().LoadCaseCombiResults.Single(r => r.TypeOfLoadCase == TypeOfLoadCase.PressureQp);
        }

        [Fact]
        public void TrimmerOnTheFemCarriesAMidspanForceAsASimplySupportedBeam()
        {
            var pressure = MidspanForce(StiffnessesType.Full);

            // 1 kN at midspan of 4 m: M = PL/4 = 1 kNm, V = P/2.
            Assert.Equal(1000, pressure.Results.Max(s => Math.Abs(s.My)), 3);
            Assert.Equal(500, pressure.Results.Max(s => Math.Abs(s.Vz)), 3);
        }

        /// <summary>
        /// The user's struts, one in each of the member's two gaps: a trimmer across the 4 m width
        /// carries a member resting at its start and one at 2 m, and a point load at 1.5 m. The
        /// model gets a strut (held across the member) at the middle of each gap, 1 m and 3 m; the
        /// load point and the member meeting its start make no gap of their own.
        /// </summary>
        [Fact]
        public void TheUsersStrutsStandInTheMiddleOfTheirGaps()
        {
            var data = new UniversalData { CountryCode = CountryCode.Cz, UniversalDataSystem = UniversalDataSystem.Roof, LoadingArea = LoadingArea.CornerX, CalculationSettings = new CalculationSettingsUniversalModel() };
            data.Geometry.Width = 4;
            data.Geometry.Length = 2;
            data.Geometry.Members.Add(new MemberData { Id = 1, Name = "T1", X1 = P(0), Y1 = P(0.5), X2 = P(1), Y2 = P(0.5), LevelOfCalculation = 2, LoadWidthLeft = new List<ZoneData>(), LoadWidthRight = new List<ZoneData>(),
                Struts = new List<StrutsData> { new StrutsData { Index = 1, StrutsCount = 1 }, new StrutsData { Index = 2, StrutsCount = 1 } } });
            foreach (var (id, x) in new[] { (2, 0.0), (3, 0.5) })
                data.Geometry.Members.Add(new MemberData { Id = id, Name = "T" + id, X1 = P(x), Y1 = P(0.5), X2 = P(x), Y2 = P(1), LevelOfCalculation = 1, LoadWidthLeft = new List<ZoneData>(), LoadWidthRight = new List<ZoneData>() });
            data.IsLoadForces = true;
            data.PointForces = new List<PointForce> { new PointForce { MemberId = 1, DistanceToPrevious = 1.5, Value = 1000, TypeOfLoadCase01 = TypeOfUILoadCase.VL } };
            var points = data.Geometry.Members.ToDictionary(m => m.Id, m => MemberDataHelper.GetMemberImportantPoints(data, m));
            IDictionary<int, TypeOfLoadCase> map = new Dictionary<int, TypeOfLoadCase>();

            var model = new UniversalModelStructuralModelBuilder().Build(data, dir, points, new Dictionary<string, double> { { name, 1000 } }, ref map).StructuralModel;

            var struts = model.ContainerStorage.GetContainer<CI.StructModel.Structure.IPointSupportNode>()
                .Where(s => s.SupportTypeY == CI.StructModel.Structure.SupportTypeInDirrection.Supported && s.SupportTypeZ == CI.StructModel.Structure.SupportTypeInDirrection.Free);
            Assert.Equal(new[] { 1.0, 3.0 }, struts.Select(s => s.GeoPoint.X).OrderBy(x => x));
        }

        [Fact]
        public void EffectiveStiffnessForDeflectionTakesTheEffectiveInertia()
        {
            // The effective inertia is half the gross one, so the midspan deflection doubles.
            Assert.Equal(2 * MidspanForce(StiffnessesType.Full).Results.Max(s => Math.Abs(s.Wz)),
                MidspanForce(StiffnessesType.Effective).Results.Max(s => Math.Abs(s.Wz)), 6);
        }
    }
}
