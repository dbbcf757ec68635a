using System.Collections.Generic;
using Pelvilor.CalcController;
using Pelvilor.DataModel.Purlins;
using Xunit;

namespace ZalveVan.Tests.Part054
{
    public class CheckResultsHelperTests
    {
        private static CheckResultsCombi Uplift(float ratio) => new CheckResultsCombi
        {
            Combination = new DangerousCombinationUlsSls { Uls = new DangerousCombination { LoadSituation = LoadSituationType.WUPL } },
            BaysResults = new List<ICheckResultsBay> { new CheckResultsBay { UpliftProfileCheckRatio = ratio } },
        };

        [Fact]
        public void TheReportsOverallBaysTakeTheHighestUpliftCheckOfTheSituationsThatHaveResults()
        {
            // No combination of the download situation: only the uplift situation's bays count.
            var results = new CheckResults { CombiResults = new List<ICheckResultsCombi> { Uplift(0.4f), Uplift(0.9f) } };

            var bays = results.GetMaxResultsBy(new[] { LoadSituationType.UDP, LoadSituationType.WUPL });

            Assert.Equal(0.9f, Assert.Single(bays).UpliftProfileCheckRatio);
        }
    }
}
