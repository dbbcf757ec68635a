namespace PrideZa.AppErrorHandler.Entities
{
    /// <summary>
    /// What is known of a reported failure: its bug's state, or why nothing is known.
    /// </summary>
    public enum ErrorStatus
    {
        Open,
        InProgress,
        Resolved,
        NotReportedToSentry,
        TroubleshootingTimedOut,
        TroubleshootingFailedWithError
    }
}
