namespace PrideZa.AppErrorHandler
{
    /// <summary>
    /// All static objects used in error handling
    /// </summary>
    public static class ErrorMessageHelper
    {
        /// <summary>
        /// Exit code for unhandled exception, a signal to retry application start
        /// </summary>
        public static readonly int UnhandledExceptionExitCode = 1;

        /// <summary>
        /// Exit code when an application run was canceled 
        /// </summary>
        public static readonly int ApplicationRunCanceledExitCode = -1;
    }
}
