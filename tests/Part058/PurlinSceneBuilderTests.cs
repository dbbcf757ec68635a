using Instances;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Xunit;

namespace ZalveVan.Tests.Part058
{
    public class PurlinSceneBuilderTests
    {
        [Fact]
        public void TheSpanLimitThatSetsTheDrawnMemberWidthFollowsThePurlinSystem()
        {
            var builder = new PurlinSceneBuilder();
            int Limit(TalvedexSystem system) => builder.GetSystemSpanLimit(new SameSpanData { System = system });

            Assert.Equal((400, 500, 700, 700), (Limit(TalvedexSystem.CS250_275), Limit(TalvedexSystem.CS350_275), Limit(TalvedexSystem.ModZ), Limit(TalvedexSystem.ModZ_2)));
            Assert.Equal(400, Limit(TalvedexSystem.Sleeved));
        }
    }
}
