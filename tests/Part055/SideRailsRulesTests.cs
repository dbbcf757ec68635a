using Pelvilor.Common;
using Pelvilor.Common.Html;
using Pelvilor.Common.SideRailsDesigner;
using Pelvilor.DataModel;
using System.Globalization;
using System.Linq;
using Xunit;
using Errors = Pelvilor.Common.SideRailsDesigner.SideRailsGeometryValidatorErrors;

namespace ZalveVan.Tests.Part055
{
    public class SideRailsRulesTests
    {
        private static SideRailsGeometry Wall()
        {
            var geometry = new SideRailsGeometry(TalvedexSystem.Continuous);
            geometry.SubGeometries[0].SubRows[1].IsStiffened = true;
            return geometry;
        }

        [Fact]
        public void SideRailGeometryIsValidatedAndResizingBreaksTheWallLimits()
        {
            var geometry = Wall();
            var validator = new SideRailsGeometryValidator();

            Assert.False(validator.Validate(geometry, 100, WallCladdingType.Suspended).AnyErrors());

            geometry.Width = 15;
            var result = validator.Validate(geometry, 100, WallCladdingType.Suspended);
            Assert.Equal(15, geometry.SubGeometries[0].Columns.Sum(c => c.Width), 9);
            Assert.True(result.HasError(Errors.WallWidthOutOfRange));
            Assert.True(result.HasError(Errors.InvalidStrutCount));
        }

        [Fact]
        public void ResizingTheWallScalesRowsAndColumnsAlike()
        {
            var geometry = Wall();
            geometry.Height = 10;
            geometry.Width = 9;

            Assert.All(geometry.Rows, r => Assert.Equal(2.0, r.Height, 9));
            Assert.All(geometry.SubGeometries[0].Columns, c => Assert.Equal(3.0, c.Width, 9));
            Assert.Equal(10, geometry.Height, 9);

            geometry.Height = 25;
            var result = new SideRailsGeometryValidator().Validate(geometry, 100, WallCladdingType.Suspended);
            Assert.True(result.HasError(Errors.WallHeightOutOfRange));
            Assert.True(result.HasError(Errors.RowHeightOutOfRange));
        }

        [Fact]
        public void TheOnlyColumnOfAWallWithoutStrutsKeepsTheWallWidth()
        {
            var geometry = Wall();
            geometry.ColumnCount = 1;
            var column = geometry.SubGeometries[0].Columns.Single();

            column.Width = 2;
            Assert.Equal(geometry.Width, column.Width, 9);
        }

        [Fact]
        public void SettingTheLoadingHeightRecomputesEverySubGeometryFromTheSharedRows()
        {
            var geometry = new SideRailsGeometry(TalvedexSystem.Cleats);
            geometry.SubGeometries[0].SubRows[1].IsStiffened = true;
            geometry.SubGeometries[1].SubRows[2].IsStiffened = true;
            geometry.SubGeometries[1].SubRows[3].IsStiffened = true;

            // Rows 0 to 2 grow from 1.6 to 2.0 and rows 3 and 4 shrink to 1.0.
            Assert.Equal(3.0, geometry.SetLoadingHeight(3.0), 9);

            Assert.Equal(2.0, geometry.SubGeometries[0].LoadingHeight, 9);
            Assert.Equal(new[] { 6.0, 2.0 }, geometry.SubGeometries[1].Loads.Select(l => System.Math.Round(l.Height, 9)));
            Assert.Equal(new[] { 1.0, 2.0, 1.5, 0.5 }, geometry.SideRailsLoadingGroupsWidth.Select(w => System.Math.Round(w, 9)));
        }

        [Fact]
        public void CladdingWeightDecidesTheStiffenerRules()
        {
            var validator = new SideRailsGeometryValidator();
            var bare = new SideRailsGeometry(TalvedexSystem.Continuous);

            var suspended = validator.Validate(bare, 100, WallCladdingType.Suspended);
            Assert.True(suspended.HasError(Errors.MoreStiffenersRequired));
            Assert.NotEmpty(suspended.GetWarningMessages(CultureInfo.InvariantCulture));
            Assert.True(validator.Validate(Wall(), 600, WallCladdingType.Suspended).HasError(Errors.StiffenersRequiredEverywhere));
            Assert.True(validator.Validate(Wall(), 900, WallCladdingType.Suspended).HasError(Errors.NonStandardCladding));

            var selfBearing = validator.Validate(Wall(), 100, WallCladdingType.SelfBearing);
            Assert.True(selfBearing.HasError(Errors.SelfBearingWeightTransfer));
            Assert.True(selfBearing.HasError(Errors.MoreStiffenersRequired));

            var heavy = Wall();
            heavy.SubGeometries[0].SubRows[3].IsHole = true;
            var heavyResult = validator.Validate(heavy, 900, WallCladdingType.SelfBearing);
            Assert.True(heavyResult.HasError(Errors.NonStandardCladdingSelfBearingWithHoles));
            Assert.True(heavyResult.HasError(Errors.NonStandardCladdingSelfBearing));
            Assert.True(heavyResult.HasError(Errors.HasAHoleMessage));
        }

        [Fact]
        public void HolesCannotStartTheWallOrTouchAnotherHole()
        {
            var geometry = Wall();
            var rows = geometry.SubGeometries[0].SubRows;
            var validator = new SideRailsGeometryValidator();
            validator.Validate(geometry, 100, WallCladdingType.Suspended);
            rows[2].IsHole = true;

            Assert.False(validator.CanMakeAHole(rows[0]));
            Assert.False(validator.CanMakeAHole(rows[3]));
            Assert.True(validator.CanMakeAHole(rows[4]));
        }

        [Fact]
        public void ChapterHeaderOfAReportCarriesItsIdAndTools()
        {
            string header = HtmlHelper.ChapterHeader(8, "Checks", "CheckResults", true, false, CultureInfo.InvariantCulture);

            Assert.StartsWith("<div id=\"CheckResults\" class=\"chapter-header\">", header);
            Assert.Contains("<h6>Checks</h6>", header);
            Assert.Contains("toggleBlockImage('CheckResults1'", header);
            Assert.DoesNotContain("scrollToTop", header);
            Assert.Equal(string.Empty, HtmlHelper.ChapterHeader(2, "", "x", true, true, CultureInfo.InvariantCulture));
        }
    }
}
