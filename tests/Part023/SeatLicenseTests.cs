using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Licensing;
using PrideZa.License;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using Xunit;

namespace ZalveVan.Tests.Part023
{
    [Collection("LocalApplicationData")]
    public class SeatLicenseTests
    {
        private static string Part(string json) => Convert.ToBase64String(Encoding.UTF8.GetBytes(json)).TrimEnd('=').Replace('+', '-').Replace('/', '_');

        private static SeatToken UnsignedToken(string payload) => new SeatToken(Part("{\"alg\":\"none\",\"typ\":\"JWT\"}") + "." + Part(payload) + ".");

        [Fact]
        public async Task ASeatRequestIsRefusedByTheLicenceServer()
        {
            var client = new SeatLicenseClient(new HttpClient(new LicenseServerStandIn()) { BaseAddress = new Uri("http://localhost/") });
            SeatToken held = UnsignedToken("{\"jti\":\"t1\",\"hardwareid\":\"hw-1\",\"features\":\"PEn\"}");

            var refused = await Assert.ThrowsAsync<HttpRequestException>(() => client.RefreshSeatAsync(held, new AnalyticalDataModel(true), CancellationToken.None));
            Assert.Equal(HttpStatusCode.Forbidden, refused.StatusCode);
            await Assert.ThrowsAsync<HttpRequestException>(() => client.ReleaseSeatAsync(held, new AnalyticalDataModel(false), CancellationToken.None));
            var all = await Assert.ThrowsAsync<AggregateException>(() => client.GetAllAvailableFeaturesSeatStatus("licence-1"));
            Assert.Equal(HttpStatusCode.Forbidden, Assert.IsType<HttpRequestException>(all.InnerException).StatusCode);
        }

        [Fact]
        public void ASeatTokenIsRefusedWhenItsSignatureCannotBeCheckedOrItLacksAClaim()
        {
            // The licence server's public key is among the hidden strings, so no checker can be made
            // and no seat token is trusted.
            Assert.ThrowsAny<Exception>(() => new RsaJwtSignatureChecker());

            var token = UnsignedToken("{\"jti\":\"t1\",\"features\":\"PEn,SEx\"}");
            Assert.Equal(new[] { FeatureId.PEn, FeatureId.SEx }, token.ReservedFeatures);
            var missing = Assert.Throws<InvalidTokenException>(() => token.HardwareId);
            Assert.Equal(InvalidTokenRecoveryType.DisposeToken, missing.RecoveryType);
            Assert.ThrowsAny<ArgumentException>(() => new SeatToken("not a token"));
        }

        [Fact]
        public void TheLicenceConfigurationIsStoredAndReadBack()
        {
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            string saved = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", root);
            try
            {
                var storage = new LicenseConfigurationStorage(new CrossProcessCommunication(), new AuthenticationXmlStorage(), new RequestedFeaturesConfigurationJsonStorage());
                IConfigurationOptions defaults = storage.LoadConfigurationOptions();
                Assert.True(defaults.RememberUsername && defaults.KeepSeatReserved && defaults.GetFeatureRequestedStatus(FeatureId.Trial));
                Assert.Null(defaults.Username);

                storage.SaveConfigurationAsyncAction(options =>
                {
                    options.Username = "engineer";
                    options.SignedIn = true;
                    options.ProxyUrl = "proxy.local";
                    options.ProxyPort = 8080;
                    options.SetFeatureRequestedStatus(FeatureId.CEx, false);
                });

                IConfigurationOptions read = storage.LoadConfigurationOptions();
                Assert.Equal("engineer", read.Username);
                Assert.True(read.SignedIn);
                Assert.True(read.UseProxy);
                Assert.Equal(("proxy.local", 8080), (read.ProxyUrl, read.ProxyPort));
                Assert.False(read.GetFeatureRequestedStatus(FeatureId.CEx));
                Assert.True(read.GetFeatureRequestedStatus(FeatureId.CEn));
                Assert.True(storage.AnyFeauresSelected());
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", saved);
                if (Directory.Exists(root))
                    Directory.Delete(root, true);
            }
        }
    }
}
