using Microsoft.Extensions.DependencyInjection;
using PrideZa.AppErrorHandler.Interfaces;
using PrideZa.AppErrorHandler.Services;
using PrideZa.SupportCenterConnector;

namespace PrideZa.AppErrorHandler.Extensions
{
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// Registers the error handler and the services it shows and looks up failures with.
        /// </summary>
        public static IServiceCollection AddErrorHandleServices(this IServiceCollection services)
        {
            return services
                .AddSingleton<ISeveritySelector, SeveritySelector>()
                .AddSingleton<ICloudTroubleshootingApiService, CloudTroubleshootingApiService>()
                .AddSingleton<ISupportCenterUrlProvider, SupportCenterUrlProvider>()
                .AddSingleton<IErrorHandlerMessageBoxService, MessageBoxService>()
                .AddSingleton<IWindowsMessageBoxWrapper, WindowsMessageBoxWrapper>()
                .AddSingleton<IActionInvoker, GuiActionInvoker>()
                .AddSingleton<IErrorHandler, ErrorHandler>();
        }
    }
}
