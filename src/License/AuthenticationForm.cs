/*
 * Plain settings types that XmlSerializer writes to and reads from the authentication XML file,
 * which is why they expose public settable properties.
 */
using System.Security;
using System.Security.Cryptography;
using System.Xml.Serialization;

namespace License
{
    public class AuthenticationForm
    {
        public UserCredentials UserCredentials { get; set; }
        public ProxySettings ProxySettings { get; set; }
        public bool RememberMe { get; set; }
        public bool KeepUserSignedIn { get; set; }
        public bool SignedIn { get; set; }
        /// <summary>
        /// LicenseStorage never sets this, so files it writes keep false.
        /// </summary>
        public bool IsEnabled { get; set; }
    }

    public class ProxySettings
    {
        public bool UseProxy { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string IpAddress { get; set; }
        public string Port { get; set; }
    }
}
