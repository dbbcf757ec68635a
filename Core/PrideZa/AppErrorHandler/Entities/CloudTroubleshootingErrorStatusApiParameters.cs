using System;
using PrideZa.Diagnostics;
using Sentry;

namespace PrideZa.AppErrorHandler.Entities
{
    /// <summary>
    /// A reported failure for which the troubleshooting service is asked.
    /// </summary>
    public class CloudTroubleshootingErrorStatusApiParameters
    {
        public IIdeaLogger AppLogger { get; set; }

        public Exception Exception { get; set; }

        public string AppVersion { get; set; }

        public SentryId SentryId { get; set; }
    }
}
