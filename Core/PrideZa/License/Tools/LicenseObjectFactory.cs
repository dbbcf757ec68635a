using System;
using Activation;
using Licensing;
using Microsoft.Extensions.DependencyInjection;
using PrideZa.Common;
using PrideZa.License.Seat;

namespace PrideZa.License.Tools
{
    /// <summary>
    /// The licence library's object factory: builds the licence client's own container once, as the
    /// program's start does (the shared tools, the licence services, whose server is the refusing
    /// stand-in, what the activation module adds, the seat keeper and the seat status), and gives its objects.
    /// </summary>
    public static class LicenseObjectFactory
    {
        private static readonly Lazy<IServiceProvider> ServiceProvider = new Lazy<IServiceProvider>(() =>
        {
            IServiceCollection services = new ServiceCollection().AddCommonServices().AddLicenseServices();
            InitActivationModule.DiContainerInicialization.ConfigureServices(services);
            return services.AddSingleton<SeatTokenKeeper>().AddTransient<ISeatStatusProvider, SeatStatusProvider>().BuildServiceProvider();
        });

        public static T CreateInstance<T>()
        {
            return ServiceProvider.Value.GetRequiredService<T>();
        }
    }
}
