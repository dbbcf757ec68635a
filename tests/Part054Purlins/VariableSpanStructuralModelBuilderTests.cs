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
    public class VariableSpanStructuralModelBuilderTests : IDisposable
    {
        private const string Profile = "Z200/2.0";
        private const double Iy = 4e-6;
        private readonly string dir = Directory.CreateTempSubdirectory("variablespan").FullName;

        public VariableSpanStructuralModelBuilderTests()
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

        /// <summary>Two equal bays of 6 m as the variable-span view model hands them on.</summary>
        private static VariableSpanData Data(bool simple) => new VariableSpanData
        {
            CountryCode = CountryCode.Cz,
            NumberOfBays = 2,
            Bays = new List<VariableSpan> { new VariableSpanFirst { Length = 6, Profile = Profile }, new VariableSpanLast { Length = 6, Profile = Profile, Index = 1 } },
            OverlapsType = OverlapsType.Standard,
            SimpleAnalysisModel = simple,
            LoadWidth = 1.5,
            DeadLoad = 300,
            SupplementaryLoad = 100,
            ImposedLoad = 750,
            SnowLoad = 1000,
            WindPressure = 400,
            WindUplift = 600,
        };

        private static float SnowDeflection(IServiceInputParam param, IDictionary<int, TypeOfLoadCase> map, IMember1D member, double x) => Deflection(param, map, TypeOfLoadCase.SN1, member, x);

        private static float Deflection(IServiceInputParam param, IDictionary<int, TypeOfLoadCase> map, TypeOfLoadCase type, IMember1D member, double x)
        {
            var loadCase = param.StructuralModel.ContainerStorage.GetContainer<ILoadCase>().GetElements()[map.Single(m => m.Value == type).Key];
            IFemResultsProvider results = param.ProjectResultManager.GetFirstSolverResultManager().GetResultProvider(param, TypeResults.EUTDeformations);
            results.ReadResultsFromSolver(new ResultsSettings { TypeResults = TypeResults.EUTDeformations, ResultsSettingsGlobal = new ResultsSettingsGlobal() }, null);
            var combi = new CombiDescription();
            combi.CombiRule.Add(new CombiCoefficient(1f, 0, loadCase));
            results.GetResultsVal(TypeResults.EUTDeformations, member, FEMIdent.NotUseInx, x, ref combi, out float[] values);
            return values[2];
        }

        [Fact]
        public void TwoEqualContinuousBaysDeflectLikeProppedCantilevers()
        {
            IDictionary<int, TypeOfLoadCase> map = new Dictionary<int, TypeOfLoadCase>();
            var param = new VariableSpanStructuralModelBuilder().Build(Data(true), dir, out _, ref map);

            new FemService().Calculate(param);

            var members = param.StructuralModel.ContainerStorage.GetContainer<IMember1D>().ToList();
            Assert.Equal(2, members.Count);
            // Continuous over the middle support: mid-span deflection q L^4 / (192 E I).
            double expected = -1000 * 1.5 * Math.Pow(6, 4) / (192 * 2.1e11 * Iy);
            Assert.Equal(expected, SnowDeflection(param, map, members[0], 3.0), 4);
            Assert.Equal(expected, SnowDeflection(param, map, members[1], 3.0), 4);
            // The purlin's own weight (A * 7850 kg/m3 * g) loads the self-weight case alone; the dead
            // and supplementary load cases carry only their loads on the load width.
            foreach (var (type, q) in new[] { (TypeOfLoadCase.SW, 7850 * 9.81 * 8e-4), (TypeOfLoadCase.DLr, 300 * 1.5), (TypeOfLoadCase.AL, 100 * 1.5) })
            {
                double deflection = q * expected / (1000 * 1.5);
                Assert.Equal(deflection, Deflection(param, map, type, members[0], 3.0), 1e-3 * Math.Abs(deflection));
            }
        }

        [Fact]
        public void StandardOverlapsSplitTheBaysAtTheOverlapEnds()
        {
            IDictionary<int, TypeOfLoadCase> map = new Dictionary<int, TypeOfLoadCase>();
            var param = new VariableSpanStructuralModelBuilder().Build(Data(false), dir, out _, ref map);

            var members = param.StructuralModel.ContainerStorage.GetContainer<IMember1D>().ToList();
            // Bays of 6 m overlap 0.9 m on each side of the middle support.
            Assert.Equal(new[] { 5.1, 6.0 }, members[0].Elements1D.Select(e => Math.Round(e.LineSegment.EndPoint.X, 6)));
            Assert.Equal(new[] { 6.9, 12.0 }, members[1].Elements1D.Select(e => Math.Round(e.LineSegment.EndPoint.X, 6)));

            new FemService().Calculate(param);
            // The doubled section over the overlap stiffens the beam below the plain continuous one.
            double plain = -1000 * 1.5 * Math.Pow(6, 4) / (192 * 2.1e11 * Iy);
            float mid = SnowDeflection(param, map, members[0], 3.0);
            Assert.InRange(mid, plain, 0);
            Assert.Equal(mid, SnowDeflection(param, map, members[1], 3.0), 4);
        }
    
        [Fact]
        public void AHeavyDesignLoadAddsAStrutToABayShortEnoughForNone()
        {
            const string heavy = "Z300/2.5";
            var values = new double[69];
            values[6] = 0.302;
            ProfilesZ.GetInstance(CountryCode.Cz)[heavy] = new ProfileChars { Name = heavy, Type = ProfileType.Z, Values = values };
            var data = Data(true);
            data.Bays.ForEach(b => { b.Profile = heavy; b.Length = 8; });

            // 8 m is within the 8.1 m of this profile, so only the design load can ask for a strut.
            Assert.All(data.GetNumberOfStruts(), b => Assert.Equal(0, b.Struts));
            data.SnowLoad = 5000;
            Assert.All(data.GetNumberOfStruts(), b => Assert.Equal(1, b.Struts));
        }
    }
}
