/*
 * Saves sign-in and proxy options as an XML-serialized AuthenticationForm and reads them back.
 * Both methods get their folder and file from AuthenticationFilePaths using the same resource key,
 * so the load reads the file the store wrote. StoreLicenseOptions encrypts the account and proxy
 * passwords with PasswordProtection.Encrypt, creates the folder if needed and writes the file,
 * letting any exception reach the caller. LoadLicenseOptions returns the deserialized form, or
 * null when the folder or file is missing or any step throws.
 */
using PrideZa.Diagnostics;
using PrideZa.License.Tools;
using System;
using System.IO;
using System.Xml.Serialization;

namespace Licensing
{
    internal class AuthenticationXmlStorage : IAuthenticationXmlStorage
    {
        #region Fields

        /// <summary>
        /// One static logger, created with the CustomFile option, is shared by the store and load
        /// paths.
        /// </summary>
        private static IIdeaLogger Logger = IdeaDiagnostics.GetLogger(ResourceStrings.GetString(0x1506), LoggerCreationOptions.CustomFile);

        #endregion

        #region Constructors

        public AuthenticationXmlStorage()
        {
        }

        #endregion

        #region Methods

        public void StoreLicenseOptions(string userName, string userSecurePassword, bool signedIn, bool rememberUser, bool keepUserSignedIn, string proxyHostName, int proxyPort, string proxyUserName, string proxyPassword, Modules modules)
        {
            (string authenticationFolder, string authenticationFile) = AuthenticationFilePaths.GetPaths(ResourceStrings.GetString(0x1371));
            PrideZa.License.Tools.UserCredentials userCredentials = new PrideZa.License.Tools.UserCredentials();
            userCredentials.UserName = userName;
            // Only the password is encrypted; the user name is written in plain form.
            userCredentials.Password = PasswordProtection.Encrypt(userSecurePassword);

            // when default value assigned proxy would be ignored
            bool isProxyDefined = 
                !string.IsNullOrEmpty(proxyHostName) 
                && proxyPort != 0;
            // Proxy credentials count only when a proxy is defined. For example, host "h" with
            // port 0 gives isProxyDefined false, so UseProxy is false and every proxy field is
            // written empty, even if a proxy user name was passed.
            bool isProxyCredentialDefined = 
                isProxyDefined 
                && !string.IsNullOrEmpty(proxyUserName);
            // A null or empty proxy password is written as an empty string and is never passed to
            // Encrypt.
            bool isProxyPasswordDefined = 
                isProxyCredentialDefined 
                && proxyPassword != null && proxyPassword.Length != 0;

            var proxySettings = new PrideZa.License.Tools.ProxySettings();
            proxySettings.UseProxy = isProxyDefined;
            proxySettings.IpAddress = isProxyDefined ? proxyHostName : string.Empty;
            // The port is stored as text, so 8080 becomes "8080". An undefined proxy stores an
            // empty string, not "0".
            proxySettings.Port = isProxyDefined ? proxyPort.ToString() : string.Empty;

            proxySettings.UserName = isProxyCredentialDefined ? proxyUserName : string.Empty;
            proxySettings.Password = isProxyPasswordDefined ? PasswordProtection.Encrypt(proxyPassword) : string.Empty;

            var authenticationForm = new PrideZa.License.Tools.AuthenticationForm();
            authenticationForm.UserCredentials = userCredentials;
            authenticationForm.ProxySettings = proxySettings;
            authenticationForm.RememberMe = rememberUser;
            authenticationForm.KeepUserSignedIn = keepUserSignedIn;
            authenticationForm.SignedIn = signedIn;
            authenticationForm.Modules = modules;

            Logger.LogDebug(string.Concat(ResourceStrings.GetString(0x1396), authenticationFile, ResourceStrings.GetString(0x166)), null);

            // save settings to xml file
            var serializer = new XmlSerializer(typeof(PrideZa.License.Tools.AuthenticationForm));
            // StreamWriter cannot create missing folders. Creating the folder first lets a
            // first-time save succeed.
            if (!Directory.Exists(authenticationFolder))
            {
                Directory.CreateDirectory(authenticationFolder);
            }
            // This constructor overwrites any existing file. The finally block disposes the writer
            // even if serialization throws, so the file handle is released.
            var streamWriter = new StreamWriter(authenticationFile);
            try
            {
                serializer.Serialize(streamWriter, authenticationForm);
            }
            finally
            {
                if (streamWriter != null)
                {
                    streamWriter.Dispose();
                }
            }

            Logger.LogDebug(ResourceStrings.GetString(0x2E3), null);
        }

        public PrideZa.License.Tools.AuthenticationForm LoadLicenseOptions()
        {
            (string authenticationFolder, string authenticationFile) = AuthenticationFilePaths.GetPaths(ResourceStrings.GetString(0x1371));

            try
            {
                // load settings from xml file
                Logger.LogDebug(string.Concat(ResourceStrings.GetString(0x13B7), authenticationFile, ResourceStrings.GetString(0x166)), null);
                var serializer = new XmlSerializer(typeof(PrideZa.License.Tools.AuthenticationForm));

                bool fileExists = false;
                if (Directory.Exists(authenticationFolder))
                {
                    fileExists = File.Exists(authenticationFile);
                }

                if (fileExists)
                {
                    var streamReader = new StreamReader(authenticationFile);
                    try
                    {
                        // The deserialized form is cast with as, so its fields are read from
                        // whatever the file held.
                        var loadedAuthForm = serializer.Deserialize(streamReader) as PrideZa.License.Tools.AuthenticationForm;

                        // A file without a Modules element leaves Modules null. Replacing it with
                        // an empty instance means callers get a non-null Modules.
                        if (loadedAuthForm.Modules == null)
                        {
                            loadedAuthForm.Modules = new Modules();
                        }

                        Logger.LogDebug(string.Format(ResourceStrings.GetString(0x13FE), new object[] { authenticationFile, loadedAuthForm.UserCredentials.UserName, loadedAuthForm.RememberMe, loadedAuthForm.KeepUserSignedIn, loadedAuthForm.SignedIn }), null);

                        // The return runs the finally block first, so the reader is closed before
                        // the caller gets the form.
                        return loadedAuthForm;
                    }
                    finally
                    {
                        if (streamReader != null)
                        {
                            streamReader.Dispose();
                        }
                    }
                }

                // This is reached only when the folder or the file does not exist.
                Logger.LogDebug(string.Concat(ResourceStrings.GetString(0x14D2), authenticationFile, ResourceStrings.GetString(0x266)), null);
            }
            catch (Exception ex)
            {
                // Malformed XML, IO errors and any other exception are logged and end in a null
                // return. Null therefore means either that no file exists or that it could not be
                // read.
                Logger.LogError(ResourceStrings.GetString(0x14DF), ex, null);
            }

            return null;
        }

        #endregion
    }
}
