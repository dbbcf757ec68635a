namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>
    /// A pre-signed address the cloud library hands out for an upload or a download.
    /// </summary>
    public class PreSignedUrl
    {
    }
}
