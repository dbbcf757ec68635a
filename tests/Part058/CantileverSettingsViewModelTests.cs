using System;
using Instances;
using Pelvilor.DataModel.Purlins;
using Xunit;

namespace ZalveVan.Tests.Part058
{
    public class CantileverSettingsViewModelTests
    {
        [Fact]
        public void TheCantileverSettingsDialogWritesItsEditsBackIntoTheSettingsItWasOpenedWith()
        {
            var settings = new CantileverCalculationSettings { SelsalixElongation = OverlapElongation.GetFromPercentage(10, 25), GammaM1 = 1.0, SlendernessLimLowerButt = 0.4 };
            var dialog = new CantileverSettingsViewModel(settings);
            Assert.Equal((10, 25, 10), (dialog.NetlapMin, dialog.NetlapMax, dialog.NetlapMinDefault));

            dialog.GammaM1 = 1.1;
            dialog.NetlapMin = 20;
            Assert.Same(settings, dialog.ApplyToSettings());
            Assert.Equal((1.1, 0.4), (settings.GammaM1, settings.SlendernessLimLowerButt));
            Assert.Equal(1.2, dialog.GetSelsalixElongation().FirstInternalSupport, 10);

            Assert.Throws<ArgumentNullException>(() => new CantileverSettingsViewModel(null));
        }
    }
}
