using System.Runtime.CompilerServices;
using System.Text;
using Holders;
using Pelvilor.CalcController.Wind;
using Pelvilor.DataModel.Wind;
using Xunit;

namespace ZalveVan.Tests.Part005
{
    public class WindLoadReportTests
    {
        [Fact]
        public void WindReportInputTableShowsTheCoefficientsTheAltitudeAndTheTerrainLabel()
        {
            // The builder's constructor makes the dictionary of the drawings (WPF canvases) and
            // BuildReport reads it; the input table beneath needs neither.
            var builder = (WindLoadReportBuilder)RuntimeHelpers.GetUninitializedObject(typeof(WindLoadReportBuilder));
            var load = new WindLoad { Altitude = 250, OrographyCoefficient = 1.25, RefHeightRidge = 7 };
            var html = new StringBuilder();
            builder.WriteRoofWindTable(load, html);
            string text = html.ToString();
            Assert.Contains("<td>" + 1.25.ToString("F3") + "</td>", text);
            Assert.Contains("<td>250 m</td>", text);
            Assert.Contains("<td>Wind_TerrainType" + load.TTerrain + "</td>", text);
        }

        // The parapet chapter's drawings (WPF) are the screen's, handed over by PrintReport; its
        // tables beneath are the builder's own.
        private sealed class ParapetChapter : WindLoadReportBuilder
        {
            private ParapetChapter() : base(null, null) { }
            public void Write(WindLoad load, StringBuilder html) { WriteAticTable(load, html); WriteAticPressureTable(load, html); }
        }

        [Fact]
        public void ParapetChapterTablesThePressuresOfTheParapetCalculation()
        {
            // 30 x 12 m, wall 6 m, parapet 1.5 m without a check: b/h = 30 / 7.5 = 4, zones A to C
            // (30 > 2 h), no zone D (30 is not over 4 h)
            var load = new WindLoad { LengthB = 30, WideD = 12, RefHeightWall = 6, HeightAtic = 1.5, MaximumDynamicPressureAticWall = 0.85 };
            new WindCalcAtic { Model = load }.Calulate(RadioButtonsAtic.WithOut);
            var builder = (ParapetChapter)RuntimeHelpers.GetUninitializedObject(typeof(ParapetChapter));
            var html = new StringBuilder();
            builder.Write(load, html);
            string text = html.ToString();
            Assert.Contains((1.3 * 0.85).ToString("f3") + " kPa", text);
            Assert.Contains("Wind_AticPressureC", text);
            Assert.DoesNotContain("Wind_AticPressureD", text);
        }
    }
}
