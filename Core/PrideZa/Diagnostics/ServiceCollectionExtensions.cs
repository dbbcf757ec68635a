using Microsoft.Extensions.DependencyInjection;
using PrideZa.Diagnostics.Internal;

namespace PrideZa.Diagnostics
{
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// Registers the services of the diagnostics.
        /// </summary>
        public static IServiceCollection AddDiagnosticsServices(this IServiceCollection services)
        {
            return services.AddSingleton<IIdeaWindowsInformationGetter, IdeaWindowsInformationGetter>();
        }
    }
}
