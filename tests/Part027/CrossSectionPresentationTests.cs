using System.Collections.Generic;
using GALVENO.UI.Presentation2D.CrossSection;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using Xunit;

namespace ZalveVan.Tests.Part027
{
    public class CrossSectionPresentationTests
    {
        [Fact]
        public void ACrossSectionsDimensionLinesTakeTheUsersSettingsOrTheFixedDefaults()
        {
            var setup = new CrossSectionPresenterSetup();
            Assert.Equal(0.004, setup.DimensionSetup.DimensionTextHeight);
            Assert.Equal(0.004, setup.DimensionSetup.DistDimLines);
            Assert.True(setup.DimensionSetup.DistDimLinesAuto);
            Assert.Equal(CssDimLineType.Standard, setup.DimensionSetup.DimLineType);

            var fixedSetup = new CrossSectionPresenterSetup(false);
            Assert.Equal(0.005, fixedSetup.DimensionSetup.DimensionTextHeight);
            Assert.Equal(0.05, fixedSetup.DimensionSetup.DistDimLines);

            // A copy's dimension setup is its own.
            var copy = new CrossSectionPresenterSetup(fixedSetup);
            copy.DimensionSetup.DistDimLines = 0.1;
            Assert.Equal(0.05, fixedSetup.DimensionSetup.DistDimLines);

            copy.DimensionSetup.SetSizeAboutOutputDevice();
            Assert.Equal(0.004, copy.DimensionSetup.DimensionTextHeight);
            Assert.Equal(0.05, copy.DimensionSetup.DistDimLines);
        }

        [Fact]
        public void TheTimeAxisSetupTellsOnlyOfAValueThatChanges()
        {
            var setup = new TimeAxisSetupPresenter();
            var changed = new List<string>();
            setup.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            setup.Time = true;
            setup.Name = true;
            Assert.Equal(new[] { "Name" }, changed);
        }
    }
}
