using System;

namespace PrideZa.AppErrorHandler.Common
{
    public static class CommonDialogFuctions
    {
        /// <summary>
        /// The message the caller gives, else the failure's own message.
        /// </summary>
        public static string GetDisplayDialogMessage(Exception reportedException, ErrorHandlingParameters errorHandlingParameters)
        {
            return string.IsNullOrEmpty(errorHandlingParameters?.DialogMessage) ? reportedException.Message : errorHandlingParameters.DialogMessage;
        }
    }
}
