using System;
using System.Net.Http;
using Licensing;
using Microsoft.Extensions.DependencyInjection;
using PrideZa.License.Seat;

namespace PrideZa.License.Tools
{
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// Registers the licence client: its configuration and sign-in storage, the seat service client
        /// (whose server is the refusing stand-in), the seat token's signature check, storage and cache,
        /// the hardware id and the product version.
        /// </summary>
        public static IServiceCollection AddLicenseServices(this IServiceCollection services)
        {
            return services
                .AddSingleton<ICrossProcessCommunication, CrossProcessCommunication>()
                .AddSingleton<IAuthenticationXmlStorage, AuthenticationXmlStorage>()
                .AddSingleton<IRequestedFeaturesConfigurationJsonStorage, RequestedFeaturesConfigurationJsonStorage>()
                .AddSingleton<IConfigurationStorage, LicenseConfigurationStorage>()
                .AddSingleton<IAccountApiWebServiceClient>(_ => new SeatLicenseClient(new HttpClient(new LicenseServerStandIn()) { BaseAddress = new Uri("http://localhost/") }))
                .AddSingleton<IJwtSignatureChecker, RsaJwtSignatureChecker>()
                .AddSingleton<IHardwareIdGetter, HardwareIdProvider>()
                .AddSingleton<ISeatStorage, SeatStorage>()
                .AddSingleton<IAvailableFeaturesCache, FeatureLoader>()
                .AddSingleton<IProductVersionGetter, ProductVersionGetter>();
        }
    }
}
