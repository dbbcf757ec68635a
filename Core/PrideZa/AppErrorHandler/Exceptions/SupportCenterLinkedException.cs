using System;
using System.Collections.Generic;
using PrideZa.Diagnostics;
using PrideZa.SupportCenterConnector;

namespace PrideZa.AppErrorHandler.Exceptions
{
    /// <summary>
    /// A failure whose dialog links to the support-center pages of its tags.
    /// </summary>
    public class SupportCenterLinkedException : Exception
    {
        public SupportCenterLinkedException(string message, List<SupportCenterTag> supportCentrumTags, Exception innerException = null)
            : base(message, innerException)
        {
            SupportCentrumTags = supportCentrumTags ?? new List<SupportCenterTag>();
        }

        public List<SupportCenterTag> SupportCentrumTags { get; }

        public bool ShowErrorDialog { get; set; } = true;

        public bool ShowLicenseButton { get; set; }

        public LogLevel LoggingSeverity { get; set; } = LogLevel.Warning;
    }
}
