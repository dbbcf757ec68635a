using Microsoft.Extensions.DependencyInjection;

namespace PrideZa.WindowsTools
{
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// Registers the services of the Windows tools.
        /// </summary>
        public static IServiceCollection AddWindowsToolsServices(this IServiceCollection services)
        {
            return services;
        }
    }
}
