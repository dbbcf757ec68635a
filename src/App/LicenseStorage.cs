/*
 * Keeps the sign-in and proxy settings in an XML file, Authentication.xml, in a per-user folder
 * named after the application under local application data. SaveCredentials turns the raw values
 * into an AuthenticationForm, encrypting the passwords through ProtectedStringCodec, and marks the
 * user as signed in. LoadAuthenticationForm creates the folder when needed and reads the file
 * back. A file that is missing or cannot be read is replaced by a default form written to disk.
 * Both save and default creation write through the same XmlSerializer routine, so the file always
 * holds one serialized AuthenticationForm.
 */
using License;
using System;
using System.IO;
using System.Xml.Serialization;
using Pelvilor.Common;
using System.Security;

namespace App
{
    internal static class LicenseStorage
    {
        internal static void SaveCredentials(string userName, SecureString password, bool rememberMe, bool keepUserSignedIn, string proxyUserName, SecureString proxyPassword, string proxyIpAddress, string proxyPort)
        {
            string filePath = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), PFAppConfigInfo.AppName), "Authentication.xml");
            var userCredentials = new UserCredentials()
            {
                UserName = userName,
                Password = ProtectedStringCodec.EncryptSecureString(password)
            };

            var proxySettings = new ProxySettings()
            {
                UseProxy = (string.IsNullOrEmpty(proxyIpAddress) == false && string.IsNullOrEmpty(proxyPort) == false),
                UserName = proxyUserName ?? string.Empty,
                Password = proxyPassword != null && proxyPassword.Length != 0 ? ProtectedStringCodec.EncryptSecureString(proxyPassword) : string.Empty,
                IpAddress = proxyIpAddress ?? string.Empty,
                Port = proxyPort ?? string.Empty,
            };

            var authenticationForm = new AuthenticationForm()
            {
                UserCredentials = userCredentials,
                ProxySettings = proxySettings,
                RememberMe = rememberMe,
                KeepUserSignedIn = keepUserSignedIn,
                SignedIn = true
            };

            SaveAuthenticationForm(filePath, authenticationForm);
        }

        private static void WriteAuthenticationForm(string filePath, AuthenticationForm authenticationForm)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(AuthenticationForm));
            // StreamWriter creates or overwrites the file, so each save replaces the whole
            // previous form.
            using (StreamWriter writer = new StreamWriter(filePath))
                serializer.Serialize(writer, authenticationForm);
        }

        internal static void SaveAuthenticationForm(string filePath, AuthenticationForm authenticationForm)
        {
            WriteAuthenticationForm(filePath, authenticationForm);
        }

        /// <summary>
        /// Get Authentication settings
        /// </summary>
        internal static AuthenticationForm LoadAuthenticationForm()
        {
            var directoryPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), PFAppConfigInfo.AppName);
            var filePath = Path.Combine(directoryPath, "Authentication.xml");

            AuthenticationForm authenticationForm = null;
            var serializer = new XmlSerializer(typeof(AuthenticationForm));
            // With no file yet, defaults are written and returned without trying to deserialize.
            if (EnsureDirectoryAndCheckFile(directoryPath, filePath) == false)
                return CreateDefaultAuthenticationForm(filePath);
            try
            {
                using (var reader = new StreamReader(filePath))
                    authenticationForm = serializer.Deserialize(reader) as AuthenticationForm;
            }
            catch
            {
                if (File.Exists(filePath))
                    File.Delete(filePath);
                authenticationForm = CreateDefaultAuthenticationForm(filePath);
            }
            return authenticationForm;
        }

        /// <summary>
        /// Create an empty authentication object and create the default empty xml content
        /// </summary>
        private static AuthenticationForm CreateDefaultAuthenticationForm(string filePath)
        {
            AuthenticationForm authenticationForm = new AuthenticationForm();

            var userCredentials = new UserCredentials()
            {
                UserName = string.Empty,
                Password = string.Empty
            };
            authenticationForm.UserCredentials = userCredentials;

            var proxySettings = new ProxySettings()
            {
                UserName = string.Empty,
                Password = string.Empty,
                IpAddress = string.Empty,
                Port = string.Empty
            };
            authenticationForm.ProxySettings = proxySettings;

            // Defaults opt in to remembering and keeping the user signed in, but SignedIn stays
            // false until SaveCredentials runs.
            authenticationForm.RememberMe = true;
            authenticationForm.KeepUserSignedIn = true;
            authenticationForm.SignedIn = false;

            // Writing the defaults immediately means the next load finds a readable file.
            WriteAuthenticationForm(filePath, authenticationForm);
            return authenticationForm;
        }

        /// <summary>
        /// Creates the settings folder as a side effect so later writes into it succeed, then
        /// reports whether the file is already there.
        /// </summary>
        private static bool EnsureDirectoryAndCheckFile(string directoryPath, string filePath)
        {
            if (Directory.Exists(directoryPath) == false)
                Directory.CreateDirectory(directoryPath);
            if (File.Exists(filePath))
                return true;
            return false;
        }
    }
}
