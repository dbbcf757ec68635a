using PrideZa.AppErrorHandler.Interfaces;
using PrideZa.Diagnostics;
using PrideZa.SupportCenterConnector;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PrideZa.AppErrorHandler
{
    /// <summary>
    /// Extension methods for ICloudTroubleshootingApiService.
    /// </summary>
    public static class ICloudTroubleshootingApiServiceExtensions
    {
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("apperr.trbls.client.ext", LoggerCreationOptions.CreateRootPrefixNamespace);

        /// <summary>
        /// Gets the support center URL from the troubleshooting service.
        /// </summary>
        /// <param name="cloudTroubleshootingApiService"> The cloud troubleshooting API service. </param>
        /// <param name="tags"> The tags. </param>
        /// <param name="exceptionType"> The exception type. </param>
        /// <param name="exceptionMessage"> The exception message. </param>
        /// <param name="supportCenterUrlProvider"> The support center URL provider. </param>
        /// <returns> Url string </returns>
        public static async Task<string> GetSupportCenterUrlFromTroubleshootingServiceAsync(
            this ICloudTroubleshootingApiService cloudTroubleshootingApiService,
            List<SupportCenterTag> tags,
            string exceptionType,
            string exceptionMessage,
            ISupportCenterUrlProvider supportCenterUrlProvider)
        {
            // Null is returned only if the service returns null or the local conversion returns
            // null.
            string supportCenterUrl = null;

            try
            {
                // Any failure of the remote query, including a timeout or a network error, falls
                // through to the locally built URL rather than propagating.
                supportCenterUrl = await cloudTroubleshootingApiService.QuerySupportCenterUrlAsync(tags, exceptionType, exceptionMessage);
            }
            catch (Exception ex)
            {
                // The failure is logged at debug level only, because the local fallback still
                // gives the user a usable link.
                ideaLogger.LogDebug(
                    "Troubleshooting service get URL request failed for {ExceptionType}: '{ExceptionMessage}'",
                    ex,
                    exceptionType,
                    exceptionMessage);

                // Use tags to convert to URL if troubleshooting service failed
                supportCenterUrl = supportCenterUrlProvider.ConvertTagsToUrl(
                    UrlConversionMode.Desktop,
                    tags,
                    exceptionType,
                    exceptionMessage);
                ideaLogger.LogDebug("Locally generated Support center URL '{SupportCenterUrl}'", supportCenterUrl);
            }

            return supportCenterUrl;
        }
    }
}
