using System;
using Pelvilor.CalcController;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Xunit;

namespace ZalveVan.Tests.Part055
{
    public class ModuleOptionsTests
    {
        private sealed class Module : ModuleViewModel<object>
        {
            protected override string Title => "Module";
            protected override string Subtitle => string.Empty;
            protected override string EventCategory => "Module";
            public override object GetModel() => null;
            public override ICheckResults GetResults() => null;
            public override void CombinationSettings() { }
            public override CombinationsAndLoadCases GetCombinationData() => null;
            public override void InitializeViewModel(CountryCode countryCode) { }
            public override void SetModel(object value) { }
            public override void SetResults(ICheckResults results) { }
            protected override ProjectItemBase CreateProjectItem() => throw new NotSupportedException();
            protected override PropertyError? ValidateProperty(string propertyName, int index = -1) => null;
        }

        [Fact]
        public void ReportOptionsGetTheirDefaultsOnceByTheExtremesShown()
        {
            var withExtremes = new CombinationsAndLoadCases();
            var withoutExtremes = new CombinationsAndLoadCases();
            var module = new Module();

            module.OnCombinationReportSettings(withExtremes);
            module.OnCombinationReportSettings(withoutExtremes, extremeVisible: false);
            withExtremes.CombinationReportSettings.ReportType = ReportTypeEnum.All;
            module.OnCombinationReportSettings(withExtremes, extremeVisible: false);

            Assert.Equal(ReportTypeEnum.All, withExtremes.CombinationReportSettings.ReportType);
            Assert.Equal(ReportTypeEnum.OnlyReactions, withExtremes.CombinationReportSettingsUser.ReportType);
            Assert.Equal(ReportTypeEnum.OnlyInternalForces, withoutExtremes.CombinationReportSettings.ReportType);
            Assert.Equal(ReportTypeEnum.AllExtremes, withoutExtremes.CombinationReportSettingsUser.ReportType);
        }
    }
}
