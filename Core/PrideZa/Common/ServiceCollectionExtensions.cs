using Microsoft.Extensions.DependencyInjection;

namespace PrideZa.Common
{
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// Registers the services of the shared tools.
        /// </summary>
        public static IServiceCollection AddCommonServices(this IServiceCollection services)
        {
            return services;
        }
    }
}
