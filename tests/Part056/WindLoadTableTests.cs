using Pelvilor.DataModel.Wind;
using Xunit;

namespace ZalveVan.Tests.Part056
{
    public class WindLoadTableTests
    {
        [Fact]
        public void CountertopRoofCoefficientIsReadForAZoneAndInterpolatedBetweenPitches()
        {
            WindLoadTableExternalPressureCoefficientForTheCountertopRoofBase table = new WindLoadTableExternalPressureCoefficientForTheCountertopRoof();

            Assert.Equal(-0.9, table.Phi0.GetValue(TypeRegion.Fminus, 15), 10);
            Assert.Equal(-1.3, table.Phi0.GetValue(TypeRegion.Fminus, 10), 10);
            Assert.Equal(-2.25, table.Phi0.GetValue(TypeRegion.Fminus, 10, true), 10);
            Assert.Equal(0.8, table.Phi0.GetValue(TypeRegion.Fminus, 90), 10);
            Assert.Equal(0.0, table.Phi0.GetValue(TypeRegion.A, 10), 10);
        }
    }
}
