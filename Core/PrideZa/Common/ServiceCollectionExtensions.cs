using Microsoft.Extensions.DependencyInjection;
using PrideZa.Common.Tools;

namespace PrideZa.Common
{
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// Registers the shared tools: the clock, the user's name and the registry.
        /// </summary>
        public static IServiceCollection AddCommonServices(this IServiceCollection services)
        {
            return services
                .AddSingleton<ITimeProvider, SystemTimeProvider>()
                .AddSingleton<IUserInformationGetter, UserInformationGetter>()
                .AddSingleton<IWindowsRegistry, WindowsRegistry>();
        }
    }
}
