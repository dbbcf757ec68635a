using Instances;
using Pelvilor.DataModel.Purlins;
using Xunit;

namespace ZalveVan.Tests.Part058
{
    public class SameSpanSettingsViewModelTests
    {
        [Fact]
        public void TheSettingsDialogShowsTheOverlapElongationInPercentAndBuildsItBackFromTheEdits()
        {
            var settings = new SameSpanDataCalculationSettings { SelsalixElongation = OverlapElongation.GetFromPercentage(10, 25), SlendernessLimLowerButt = 0.4 };
            var dialog = new SameSpanSettingsViewModel(settings);
            Assert.Equal((10, 25), (dialog.SelsalixPercentageThdText, dialog.SelsalixPercentageBaseText));

            dialog.SelsalixPercentageThdText = 30;
            var elongation = dialog.GetOverlapElongation();
            Assert.Equal((1.3, 1.3, 1.25), (elongation.FirstInternalSupport, elongation.InternalSupport, elongation.FirstInternalSupportLong));
            Assert.Equal(0.4, dialog.ToSettings().SlendernessLimLowerButt);
        }
    }
}
