namespace PrideZa.AppErrorHandler.Entities
{
    /// <summary>
    /// The troubleshooting service's answer for a failure: its state and the release that mends it.
    /// </summary>
    public class TroubleshootingReturnEntity
    {
        public ErrorStatus Status { get; set; }

        public string ReleaseVersion { get; set; }
    }
}
