using Licensing;
using Xunit;

namespace ZalveVan.Tests.Part062
{
    [Collection("LocalApplicationData")]
    public class LicenseManagerTests
    {
        [Fact]
        public void WithoutALicenceRecordTheGateAsksForSignInAndReportsWhy()
        {
            using (var manager = new LicenseManager(string.Empty, false))
            {
                manager.Initialize();

                Assert.Equal(LicenseApi.ProductCode.PROD_RETURNED_LICENSE, manager.CurrentState);
                Assert.True(manager.CanRunProduct());
                Assert.False(manager.IsEvaluation);
                Assert.False(string.IsNullOrEmpty(manager.StatusMessage));
                Assert.Equal(-1, LicenseStore.Values[862]);
            }
        }
    }
}
