namespace PrideZa.License.Tools
{
    /// <summary>
    /// The sign-in and proxy settings in their XML file.
    /// </summary>
    public interface IAuthenticationXmlStorage
    {
        void StoreLicenseOptions(string userName, string userSecurePassword, bool signedIn, bool rememberUser, bool keepUserSignedIn, string proxyHostName, int proxyPort, string proxyUserName, string proxyPassword, Modules modules);

        AuthenticationForm LoadLicenseOptions();
    }
}
