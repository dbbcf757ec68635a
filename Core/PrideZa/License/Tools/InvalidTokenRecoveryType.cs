namespace PrideZa.License.Tools
{
    /// <summary>
    /// What to do with a token that failed its check: drop it, or keep it and try again later.
    /// </summary>
    public enum InvalidTokenRecoveryType
    {
        DisposeToken,
        RetryLater
    }
}
