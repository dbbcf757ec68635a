using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CI.StructModel.Loading;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Purlins;
using Pelvilor.CalcController.Universal;
using Pelvilor.Common.Results;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Universal;
using Xunit;

namespace ZalveVan.Tests.Part054Univ
{
    [Collection("ProfileCatalogues")]
    public class ColumnModelFemResultsServiceTests : IDisposable
    {
        private const string Profile = "C150/1.5";
        private readonly string dir = Directory.CreateTempSubdirectory("columnfem").FullName;
        private readonly ProfileChars profile;

        public ColumnModelFemResultsServiceTests()
        {
            var values = new double[69];
            values[(int)ProfileChar.Iy] = 3e-6;
            values[(int)ProfileChar.Iz] = 1e-7;
            values[(int)ProfileChar.A] = 5e-4;
            values[(int)ProfileChar.m] = 4;
            profile = new ProfileChars { Name = Profile, Type = ProfileType.C, Values = values };
            ProfilesC.GetInstance(CountryCode.Cz)[Profile] = profile;
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private static ColumnData Column(TypeOfRestraintPosition position) => new ColumnData
        {
            CountryCode = CountryCode.Cz,
            TypeOfRestraintPosition = position,
            PositionsOfRestraint = new[] { 2.0, 2.0, 2.0 }.Select(d => new RestraintPosition { DistanceToPrevious = d }).ToList(),
            BayLength = 6,
            LoadWidth = 1.5,
            WindPressure = 400,
            WindUplift = 600,
            IsHeightOfWall = true,
            HeightOfWall = 4,
            ColumnWeight = 2,
            ColumnExcentricity = 0.1,
            CalculationSettings = new CalculationSettingsUniversalModel(),
        };

        [Fact]
        public void TheColumnsWindAndWallWeightReachTheReactionsAndSections()
        {
            var data = Column(TypeOfRestraintPosition.Oversail);
            IDictionary<int, TypeOfLoadCase> map = new Dictionary<int, TypeOfLoadCase>();
            var param = new ColumnModelStructuralModelBuilder().Build(data, dir, new List<ProfileChars> { profile }, ref map);
            new FemService().Calculate(param);
            var service = new ColumnModelFemResultsService();
            service.InitializeResults(param, data);

            var reactions = service.GetLoadCaseReactions(map).ToDictionary(r => r.TypeOfLoadCase, r => r.NodeReaction3D);
            Assert.Equal(400 * 1.5 * 6, reactions[TypeOfLoadCase.WPw].Sum(r => r.Rz), 2);
            Assert.Equal(-600 * 1.5 * 6, reactions[TypeOfLoadCase.WUw].Sum(r => r.Rz), 2);
            Assert.Equal(7850 * 9.81 * 5e-4 * 6, reactions[TypeOfLoadCase.SW].Sum(r => r.Rx), 2);
            // The wall weight h b g stands on the supports of even index only.
            Assert.Equal(4 * 1.5 * 2, reactions[TypeOfLoadCase.Dead].Sum(r => r.Rx), 6);
            // The self-weight reaction at the column's end node in the same units as at a start node: / 9.81 * 10.
            Assert.Equal(7850 * 5e-4 * 6 * 10, service.GetSWReaction(0, 0, 1).NodeReaction3D.Sum(r => r.Rx), 4);

            var beams = new List<BeamResults>();
            service.GetResults(data, new List<ProfileChars> { profile }, ref beams, map);
            var cases = beams.Single().LoadCaseCombiResults.ToDictionary(r => r.TypeOfLoadCase, r => r.Results);
            // Self-weight N = m L 10; the wall adds N = h b g and the eccentric moment g b e min(1.5, h).
            Assert.All(cases[TypeOfLoadCase.SW], s => Assert.Equal(4 * 6 * 10, s.Nx, 6));
            Assert.All(cases[TypeOfLoadCase.Dead], s => Assert.Equal(4 * 1.5 * 2, s.Nx, 6));
            Assert.All(cases[TypeOfLoadCase.Dead], s => Assert.Equal(2 * 1.5 * 0.1 * 1.5, s.My, 6));
            Assert.Equal(new[] { true, true }, cases[TypeOfLoadCase.WPw].Where(s => s.CheckSection).Select(s => s.CheckSection));
            Assert.Equal(600 * 6, Math.Abs(cases[TypeOfLoadCase.WPw].First().Vz - cases[TypeOfLoadCase.WPw].Last().Vz), 0);
            // The deflection is read in the column's own axes: across it, 5 q L^4 / 384 E I at
            // midspan of the column held across at both ends.
            Assert.Equal(5 * 600 * Math.Pow(6, 4) / (384 * 210e9 * 3e-6), cases[TypeOfLoadCase.WPw].Max(x => Math.Abs(x.Wz)), 6);
        }

        [Fact]
        public void StrutsTakeTheWindOfHalfTheGapsOnEachSideAcrossTheColumn()
        {
            var data = Column(TypeOfRestraintPosition.Strut);
            IDictionary<int, TypeOfLoadCase> map = new Dictionary<int, TypeOfLoadCase>();
            var param = new ColumnModelStructuralModelBuilder().Build(data, dir, new List<ProfileChars> { profile }, ref map);

            var loadCases = param.StructuralModel.ContainerStorage.GetContainer<ILoadCase>().GetElements();
            var pressure = loadCases[map.Single(m => m.Value == TypeOfLoadCase.WPw).Key];
            Assert.Empty(pressure.LoadsOnLine);
            // Gaps of 2 m: (1 + 1) 400 1.5 = 1200 at the inner restraints 2 m and 4 m up, across
            // the column (global X, as the line load without struts), not along it.
            Assert.Equal(new[] { (2.0, 1200.0, 0.0), (4.0, 1200.0, 0.0) }, pressure.PointLoadsOnLine.Select(p => (Math.Round(p.RelativePosition * 6, 6), p.Fx, p.Fz)));

            new FemService().Calculate(param);
            var service = new ColumnModelFemResultsService();
            service.InitializeResults(param, data);
            var reactions = service.GetLoadCaseReactions(map).ToDictionary(r => r.TypeOfLoadCase, r => r.NodeReaction3D);
            Assert.Equal(2 * 1200, reactions[TypeOfLoadCase.WPw].Sum(r => r.Rz), 2);
            Assert.Equal(-2 * 1800, reactions[TypeOfLoadCase.WUw].Sum(r => r.Rz), 2);
        }
    }
}
