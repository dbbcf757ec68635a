/*
 * Registers the diagnostics, common, Windows tools, license and error handling services in that
 * order in one chain and returns what the last registration returns.
 */
using PrideZa.AppErrorHandler.Extensions;
using PrideZa.Common;
using PrideZa.Diagnostics;
using PrideZa.License.Tools;
using PrideZa.WindowsTools;
using Microsoft.Extensions.DependencyInjection;

namespace PrideZa.ApplicationBase
{
	public static class ServiceCollectionExtensions
	{
		public static IServiceCollection AddCommonIdeaServices(this IServiceCollection serviceCollection)
		{
			return serviceCollection
				.AddDiagnosticsServices()
				.AddCommonServices()
				.AddWindowsToolsServices()
				.AddLicenseServices()
				.AddErrorHandleServices()
				;
		}
	}
}
