using PrideZa.AppErrorHandler.Interfaces;
using PrideZa.AppErrorHandler.Properties;
using PrideZa.Diagnostics;

namespace PrideZa.AppErrorHandler.Services
{
    /// <summary>
    /// The dialog title and look for the severity a failure is shown with.
    /// </summary>
    public class SeveritySelector : ISeveritySelector
    {
        public string GetDefaultDialogTitle(LogLevel presentationSeverity)
        {
            switch (presentationSeverity)
            {
                case LogLevel.Critical:
                    return Resource.CriticalTitle;
                case LogLevel.Error:
                    return Resource.ErrorTitle;
                case LogLevel.Warning:
                    return Resource.WarningTitle;
                default:
                    return Resource.InformationTitle;
            }
        }

        public MessageDesigns GetMessageDesign(LogLevel presentationSeverity)
        {
            if (presentationSeverity >= LogLevel.Error)
                return MessageDesigns.Error;
            return presentationSeverity == LogLevel.Warning ? MessageDesigns.Warning : MessageDesigns.Information;
        }
    }
}
