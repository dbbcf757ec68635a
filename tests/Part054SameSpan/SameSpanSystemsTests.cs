using System.IO;
using System.Linq;
using System.Threading;
using Pelvilor.CalcController.Combinations;
using Pelvilor.CalcController.Purlins;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Xunit;

namespace ZalveVan.Tests.Part054SameSpan
{
    /// <summary>
    /// The same-span screen's extended input with wind zones, run as its CreateResults runs it
    /// (SameSpanController with the same-span model builder, the FEM service and the same-span FEM
    /// results): the butt-jointed line (CheckKeys, one pass a bay) and the sleeved one
    /// (ExtendedSystemCalculation, two passes a bay over the sleeved pairs) compute through the FEM model.
    /// </summary>
    [Collection("ProfileCatalogues")]
    public class SameSpanSystemsTests : System.IDisposable
    {
        private readonly string dir = Directory.CreateTempSubdirectory("samespansystems").FullName;

        public void Dispose() => Directory.Delete(dir, true);

        [Theory]
        [InlineData(TalvedexSystem.Butt, 12)]
        [InlineData(TalvedexSystem.Sleeved, 9)]
        public void TheExtendedInputWithWindZonesIsCheckedBayByBayOnTheFemModel(TalvedexSystem system, int selfWeightReactions)
        {
            SameSpanControllerTests.AddSectionValues();
            var data = SameSpanControllerTests.Data();
            data.System = system;
            data.BaysCount = 8;
            data.IsExtendedInput = true;
            // As InitializeViewModel and the extended input leave it: the country's roof combinations,
            // three bays of the extended input with no struts, overlaps elongated as Selsalix's.
            data.CombinationsAndLoadCases = CombinationGenerator.InitCombinationsAndLoadCases(data.CountryCode, CombinationStructure.Roof);
            data.CalculationSettings.OverlapElongation = data.CalculationSettings.SelsalixElongation;
            data.ExtendedData = Enumerable.Range(0, 3).Select(i => new SameSpanDataExtended { Profile = SameSpanControllerTests.Profile, StrutsCount = 0, WindPressure = 400, WindUplift = 600 }).ToArray();
            // Two uplift zones that differ: the line cannot be taken as standard.
            data.CalculateWindLoad = true;
            data.NumberOfWindZonesUplift = 2;
            data.WindZonesUplift = new System.Collections.Generic.List<WindZone> { new WindZone { Value = 600, Length = 15 }, new WindZone { Value = 900, Length = 33 } };
            data.NumberOfWindZonesPressure = 1;
            data.WindZonesPressure = new System.Collections.Generic.List<WindZone> { new WindZone { Value = 400, Length = 48 } };
            Assert.False(SameSpanController.CanCalculateAsStandard(data));

            using var controller = new SameSpanController(CancellationToken.None, null, dir);
            controller.SetServices(new SameSpanStructuralModelBuilder(), new FemService(), new SameSpanFemResultsService(), null);
            var results = (SameSpanResultsExtended)controller.Calculate(data);

            // One result and one loading a bay of the extended input (end, first inner, inner bays).
            Assert.Equal(3, results.ProfileResults.Count);
            Assert.Equal(3, results.LoadingResults.Count);
            Assert.All(results.ProfileResults, p => Assert.InRange(p.C1D, 0.01, 10));
            // The uplift check grows into the 900 Pa zone.
            Assert.True(results.ProfileResults[2].C1U > 1.3 * results.ProfileResults[0].C1U);
            // Self-weight reactions as the system's FEM results read them over the first six members:
            // both ends of each butt-jointed span; for the sleeved pairs, the start and the support
            // under the sleeve of the first member, the end of the second.
            Assert.Equal(selfWeightReactions, results.Reactions.ModelSWReaction3D.Single().NodeReaction3D.Count);
        }
    }
}
