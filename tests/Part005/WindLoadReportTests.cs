using System.Runtime.CompilerServices;
using System.Text;
using Holders;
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
    }
}
