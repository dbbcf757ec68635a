using System.Collections.Generic;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;
using Xunit;
using Report = Pelvilor.Common.Report.ReportBuilderBase.CriticalCombinationsReport;

namespace ZalveVan.Tests.Part062
{
    public class ReportSettingsTests
    {
        [Fact]
        public void WithUserCombinationsTheReportListsTheCombinationsByTheUsersSettings()
        {
            var criticals = new List<CombinationCritical> { new CombinationCritical { Index = 1, Name = "CO1" }, new CombinationCritical { Index = 2, Name = "CO2" } };
            var named = new List<int> { 2 };
            var data = new CombinationsAndLoadCases
            {
                UserCombinations = true,
                CombinationReportSettings = new CombinationReportSettings { ReportType = ReportTypeEnum.Extreme },
                CombinationReportSettingsUser = new CombinationReportSettings { ReportType = ReportTypeEnum.All },
            };

            Assert.Equal(2, Report.GetExtremeCombinationCriticals(data, criticals, named).Count);

            data.UserCombinations = false;
            Assert.Equal("CO2", Assert.Single(Report.GetExtremeCombinationCriticals(data, criticals, named)).Name);
        }
    }
}
