using System.Collections.Generic;

namespace PrideZa.SupportCenterConnector
{
    /// <summary>
    /// Supports conversion between various forms used to load specific Support Center page.
    /// </summary>
    public interface ISupportCenterUrlProvider
    {
        /// <summary>
        /// Converts format where every tag has given value to form accepted by Support Center.
        /// </summary>
        /// <param name="urlConversionMode">Mode of conversion (Cloud|Desktop).</param>
        /// <param name="tags">List of SupportCenterTag.</param>
        /// <param name="exceptionType">Type of exception to be added to URL as query string parameters.</param>
        /// <param name="exceptionMessage">Message of exception to be added to URL as query string parameters.</param>
        /// <returns>URL with query string tags which can be used to load specific Support Center page.</returns>
        string ConvertTagsToUrl(UrlConversionMode urlConversionMode, List<SupportCenterTag> tags, string exceptionType, string exceptionMessage);

        /// <summary>
        /// Returns default Support Center URL.
        /// </summary>
        /// <returns>Support Center URL.</returns>
        string GetDefaultSupportCenterUrl();
    }
}
