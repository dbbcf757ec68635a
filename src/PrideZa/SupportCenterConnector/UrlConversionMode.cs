namespace PrideZa.SupportCenterConnector
{
    /// <summary>
    /// Specifies the mode of URL conversion.
    /// </summary>
    public enum UrlConversionMode
    {
        /// <summary>
        /// URL for SyneLin.
        /// </summary>
        Cloud,

        /// <summary>
        /// URL for application.
        /// </summary>
        Desktop
    }      

}
