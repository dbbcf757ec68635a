using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CI.StructModel.Loading;
using CI.StructModel.Structure;
using GALVENO.Results;
using GALVENO.Services.Common;
using Pelvilor.CalcController.Purlins;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Xunit;

namespace ZalveVan.Tests.Part054Purlins
{
    [Collection("ProfileCatalogues")]
    public class SameSpanStructuralModelBuilderTests : IDisposable
    {
        private const string Profile = "Z200/2.0";
        private const double Iy = 4e-6;
        private readonly string dir = Directory.CreateTempSubdirectory("samespan").FullName;

        public SameSpanStructuralModelBuilderTests()
        {
            var values = new double[69];
            values[(int)ProfileChar.Iy] = Iy;
            values[(int)ProfileChar.Iz] = 1e-7;
            values[(int)ProfileChar.A] = 8e-4;
            ProfilesZ.GetInstance(CountryCode.Cz)[Profile] = new ProfileChars { Name = Profile, Type = ProfileType.Z, Values = values };
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// The data as the same-span view model hands it on: eight bays, the loads per square metre
        /// and the three profiles of the extended input.
        /// </summary>
        private static SameSpanData Data(TalvedexSystem system) => new SameSpanData
        {
            CountryCode = CountryCode.Cz,
            System = system,
            BayLength = 6,
            BaysCount = 8,
            LoadWidth = 1.5,
            DeadLoad = 300,
            SupplementaryLoad = 100,
            ImposedLoad = 750,
            ImposedLoad2 = 500,
            SnowLoad = 1000,
            WindPressure = 400,
            WindUplift = 600,
            ExtendedData = Enumerable.Range(0, 3).Select(i => new SameSpanDataExtended { Profile = Profile, StrutsCount = 1 }).ToArray(),
        };

        [Fact]
        public void ButtJointedPurlinsAreSimpleSpansCarryingTheSnowLoadOfTheirWidth()
        {
            IDictionary<int, TypeOfLoadCase> map = new Dictionary<int, TypeOfLoadCase>();
            var (param, spans, stiffness) = new SameSpanStructuralModelBuilder().Build(Data(TalvedexSystem.Butt), dir, ref map);

            Assert.Equal(8, spans.Count);
            Assert.Empty(stiffness);
            // CZ has two imposed cases: the first with ImposedLoad, the second with ImposedLoad2.
            Assert.Equal(new[] { TypeOfLoadCase.SW, TypeOfLoadCase.DLr, TypeOfLoadCase.AL, TypeOfLoadCase.ILh, TypeOfLoadCase.ILe, TypeOfLoadCase.SN1, TypeOfLoadCase.WPr, TypeOfLoadCase.WUr },
                map.Values.Take(8));
            Assert.Contains(TypeOfLoadCase.WindUpliftLeft, map.Values);
            Assert.All(map.Values.Where(t => t >= TypeOfLoadCase.WindUpliftRight), t => Assert.True(t.IsUplift()));

            new FemService().Calculate(param);

            var members = param.StructuralModel.ContainerStorage.GetContainer<IMember1D>().ToList();
            var snow = param.StructuralModel.ContainerStorage.GetContainer<ILoadCase>().GetElements()[map.Single(x => x.Value == TypeOfLoadCase.SN1).Key];
            IFemResultsProvider forces = param.ProjectResultManager.GetFirstSolverResultManager().GetResultProvider(param, TypeResults.EUTDeformations);
            forces.ReadResultsFromSolver(new ResultsSettings { TypeResults = TypeResults.EUTDeformations, ResultsSettingsGlobal = new ResultsSettingsGlobal() }, null);
            var combi = new CombiDescription();
            combi.CombiRule.Add(new CombiCoefficient(1f, 0, snow));
            forces.GetResultsVal(TypeResults.EUTDeformations, members[3], FEMIdent.NotUseInx, 3.0, ref combi, out float[] values);
            // Free hinges between the bays: mid-span deflection 5 q L^4 / (384 E I) of a simple beam.
            Assert.Equal(-5 * 1000 * 1.5 * Math.Pow(6, 4) / (384 * 2.1e11 * Iy), values[2], 4);
        }

        [Fact]
        public void TheHebLinesEndBaysTakeTheStrutsOfTheEndProfile()
        {
            var data = Data(TalvedexSystem.Heb);
            data.ExtendedData[2].StrutsCount = 2;
            IDictionary<int, TypeOfLoadCase> map = new Dictionary<int, TypeOfLoadCase>();

            var (_, spans, _) = new SameSpanStructuralModelBuilder().Build(data, dir, ref map);

            // Profiles 0, 1, 2, 2, 2, 2, 1, 0 along the line, each bay with its profile's struts.
            Assert.Equal(new[] { 1, 1, 2, 2, 2, 2, 1, 1 }, spans.Select(s => s.Struts));
        }

        [Fact]
        public void SnowAtAnAltitudeOf1000mIsTheSecondSnowCase()
        {
            var data = Data(TalvedexSystem.Butt);
            data.SnowData = new Pelvilor.DataModel.Snow.SnowLoad { Altitude = 1000 };
            IDictionary<int, TypeOfLoadCase> map = new Dictionary<int, TypeOfLoadCase>();

            new SameSpanStructuralModelBuilder().Build(data, dir, ref map);

            Assert.Contains(TypeOfLoadCase.SN2, map.Values);
            Assert.DoesNotContain(TypeOfLoadCase.SN1, map.Values);
        }

        [Fact]
        public void OtherDataThanSameSpanIsRefused()
        {
            IDictionary<int, TypeOfLoadCase> map = new Dictionary<int, TypeOfLoadCase>();
            Assert.Throws<ArgumentNullException>(() => new SameSpanStructuralModelBuilder().Build(new VariableSpanData(), dir, ref map));
        }
    }
}
