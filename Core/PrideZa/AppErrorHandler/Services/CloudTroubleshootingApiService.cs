// Stand-in for the maker's troubleshooting web service (a server that is not rebuilt here): no
// request reaches it, so each query fails as an unreachable service does. The error handler then
// shows that no advice could be loaded, and builds the support-center link from the tags itself.
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using PrideZa.AppErrorHandler.Entities;
using PrideZa.AppErrorHandler.Interfaces;
using PrideZa.Diagnostics;
using PrideZa.SupportCenterConnector;

namespace PrideZa.AppErrorHandler.Services
{
    public class CloudTroubleshootingApiService : ICloudTroubleshootingApiService
    {
        public Task<TroubleshootingReturnEntity> QueryErrorStatusAsync(CloudTroubleshootingErrorStatusApiParameters parameters, LogLevel loggingSeverity)
            => Task.FromException<TroubleshootingReturnEntity>(new HttpRequestException("The troubleshooting service is not available."));

        public Task<string> QuerySupportCenterUrlAsync(List<SupportCenterTag> tags, string exceptionType, string exceptionMessage)
            => Task.FromException<string>(new HttpRequestException("The troubleshooting service is not available."));
    }
}
