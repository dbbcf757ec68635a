using System.Collections.Generic;
using System.Threading.Tasks;
using PrideZa.AppErrorHandler.Entities;
using PrideZa.Diagnostics;
using PrideZa.SupportCenterConnector;

namespace PrideZa.AppErrorHandler.Interfaces
{
    /// <summary>
    /// The troubleshooting web service: the known state of a reported failure, and the support-center
    /// page for a failure's tags.
    /// </summary>
    public interface ICloudTroubleshootingApiService
    {
        Task<TroubleshootingReturnEntity> QueryErrorStatusAsync(CloudTroubleshootingErrorStatusApiParameters parameters, LogLevel loggingSeverity);

        Task<string> QuerySupportCenterUrlAsync(List<SupportCenterTag> tags, string exceptionType, string exceptionMessage);
    }
}
