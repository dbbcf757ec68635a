using System;
using System.Windows.Controls;
using PrideZa.Diagnostics;
using System.Text.Json.Serialization;
using Sentry;

namespace PrideZa.AppErrorHandler
{
    /// <summary>
    /// Parameters of error handling
    /// </summary>
    public class ErrorHandlingParameters
    {
        /// <summary>
        /// Callback to pass debug data to logger
        /// </summary>
        public Action<IIdeaAttachmentAppender> AppendLogAttachments { get; set; }

        /// <summary>
        /// Error message dialog title
        /// </summary>
        public string DialogTitle { get; set; }

        /// <summary>
        /// Error message dialog message
        /// </summary>
        public string DialogMessage { get; set; }

        /// <summary>
        /// Sentry ID of the error to be reported
        /// </summary>
        public SentryId? SentryId { get; set; }

        /// <summary>
        /// Handler to ask the user and decided if the exception is showed or not 
        /// </summary>
        public Action<string, string> ShowCustomDialog { get; set; }

        /// <summary>
        /// The owner of the error message dialog
        /// </summary>
        public ContentControl Owner { get; set; }

        /// <summary>
        /// The dialog with error message calls ShowDialog() on the invisible instance of <see cref="IdeaMessageBox"/>
        /// </summary>
        public bool ShowDialogUnderInvisibleWindow { get; set; }

        /// <summary>
        /// If set, this severity is used for logging
        /// </summary>
        public LogLevel? LoggingSeverity { get; set; }
    }
}
