using Microsoft.Extensions.DependencyInjection;

namespace PrideZa.License.Tools
{
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// Registers the services of the licence client.
        /// </summary>
        public static IServiceCollection AddLicenseServices(this IServiceCollection services)
        {
            return services;
        }
    }
}
