using Microsoft.Extensions.DependencyInjection;

namespace PrideZa.Diagnostics
{
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// Registers the services of the diagnostics.
        /// </summary>
        public static IServiceCollection AddDiagnosticsServices(this IServiceCollection services)
        {
            return services;
        }
    }
}
