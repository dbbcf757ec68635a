using System;
using Pelvilor.CalcController.Purlins;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Xunit;

namespace ZalveVan.Tests.Part054Purlins
{
    public class EavesDataToolsTests
    {
        /// <summary>
        /// The eaves beam's wall load as the eaves view model saves it: wind entered directly and
        /// sheeting hung on the beam.
        /// </summary>
        private static EavesData Sheeting() => new EavesData
        {
            WindDataType = DataType.User,
            CladdingType = WallCladdingType.Sheeting,
            CladdingWeight = 0.15,
            EavesLiningWeight = 0.3,
            EavesLiningHeight = 0.8,
            WallLoadingHeight = 2.5,
            DistanceToSideRails = 1.8,
            WindPressure = 0.6,
            WindUplift = 0.7,
        };

        [Fact]
        public void SheetingCarriesItsWeightOverTheWallHeightAndHalfTheRailSpacingOfWind()
        {
            var data = Sheeting();

            var load = data.GetWallLoad();

            Assert.Equal(0.15, load.DeadLoad);
            Assert.Equal(0.6, load.WindPressure);
            Assert.Equal(0.7, load.WindUplift);
            Assert.Equal(0.9, data.GetWallWindLoadWidth());
            Assert.Equal(2.5, data.GetCladdingHeight());
        }

        [Fact]
        public void EavesLiningAndPanelsTakeTheirOwnWeightAndHeight()
        {
            var lining = Sheeting();
            lining.CladdingType = WallCladdingType.Eaves;
            var panels = Sheeting();
            panels.CladdingType = WallCladdingType.Panels;

            Assert.Equal(0.3, lining.GetWallLoad().DeadLoad);
            Assert.Equal(0.8, lining.GetWallWindLoadWidth());
            Assert.Equal(0.8, lining.GetCladdingHeight());
            Assert.Equal(0.0, panels.GetWallLoad().DeadLoad);
            Assert.Equal(0.6, panels.GetWallLoad().WindPressure);
            Assert.Equal(0.0, panels.GetCladdingHeight());
        }

        [Fact]
        public void ReferencedWindLeavesTheWallLoadEmptyAndOtherCladdingThrows()
        {
            var data = Sheeting();
            data.WindDataType = DataType.Reference;
            Assert.Equal(0.0, data.GetWallLoad().WindPressure);
            Assert.Equal(0.0, data.GetWallLoad().DeadLoad);

            data.CladdingType = WallCladdingType.Suspended;
            Assert.Throws<NotImplementedException>(() => data.GetWallWindLoadWidth());
        }

        [Fact]
        public void DeflectionLimitComesFromTheReferencedSameSpanOnlyWhenLinked()
        {
            var data = new EavesData { SameSpanDataType = DataType.Reference, VerticalDeflectionLimit = 200, VerticalDeflectionLimit2 = 150 };
            Assert.Equal(200, data.GetVerticalDeflectionLimit());

            data.ReferencedSameSpan = new SameSpanData { DeflectionLimit = 250, DeflectionLimit2 = 300 };
            Assert.Equal(250, data.GetVerticalDeflectionLimit());
            Assert.Equal(300, data.GetVerticalDeflectionLimit2());

            data.SameSpanDataType = DataType.User;
            Assert.Equal(200, data.GetVerticalDeflectionLimit());
        }

        [Theory]
        [InlineData(CountryCode.Cz, true, true)]
        [InlineData(CountryCode.At, true, false)]
        [InlineData(CountryCode.De, false, false)]
        [InlineData(CountryCode.Ar, false, false)]
        [InlineData(CountryCode.CEN, true, true)]
        public void AccidentalSnowDependsOnTheCountry(CountryCode country, bool acc1, bool acc2)
        {
            var data = new EavesData { CountryCode = country };

            Assert.Equal(acc1, data.CanBeAccidental1());
            Assert.Equal(acc2, data.CanBeAccidental2());
        }
    }
}
