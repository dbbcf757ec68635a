using System;
using System.Security.Cryptography;
using System.Text;
using System.Security;
using System.Runtime.InteropServices;

namespace App
{
    internal static class ProtectedStringCodec
    {
        /// <summary>
        /// Never assigned, so Protect and Unprotect use no extra entropy; changing it makes files
        /// already saved unreadable.
        /// </summary>
        private static byte[] entropy;

        /// <summary>
        /// Encrypt the given secure string for the current user and return it as base64
        /// </summary>
        internal static string EncryptSecureString(SecureString value)
        {
            if (value != null)
            {
                // Encoding.Default is the system ANSI code page, so characters outside it are
                // lost, and a file may not decode on a machine with another code page.
                byte[] plainBytes = Encoding.Default.GetBytes(ConvertToPlainText(value));
                // CurrentUser scope means only the same Windows user can decrypt the value.
                byte[] encryptedBytes = ProtectedData.Protect(plainBytes, entropy, DataProtectionScope.CurrentUser);
                return Convert.ToBase64String(encryptedBytes);
            }
            return null;
        }

        /// <summary>
        /// Securing a string
        /// as per Microsoft - 
        /// The CLR wipes out the buffers used by the SecureString instance before releasing the instance. 
        /// However, make sure to call the Dispose method when you are finished with the SecureString instance. 
        /// This ensures that any sensitive content is deleted from memory. 
        /// To help you check that your app calls the Dispose method when it is appropriate, 
        /// the SecureString class implements a Finalize method that throws an exception when it is called. 
        /// If you receive the exception, correct your app to call the Dispose method.
        /// https://docs.microsoft.com/en-us/dotnet/api/system.security.securestring?redirectedfrom=MSDN&view=net-5.0#notes-to-inheritors
        /// </summary>
        internal static SecureString ToSecureString(string value)
        {
            SecureString secureValue = new SecureString();
            foreach (char c in value)
                secureValue.AppendChar(c);
            secureValue.MakeReadOnly();
            return secureValue;
        }

        /// <summary>
        /// Getting a secure string from given encrypted string.
        /// </summary>
        internal static SecureString UnprotectSecureString(string encryptedValue)
        {
            try
            {
                byte[] encryptedBytes = Convert.FromBase64String(encryptedValue);
                byte[] plainBytes = ProtectedData.Unprotect(encryptedBytes, entropy, DataProtectionScope.CurrentUser);
                return ToSecureString(Encoding.Default.GetString(plainBytes));
            }
            catch { }
            return new SecureString();
        }

        /// <summary>
        /// Get a unsecure string
        /// </summary>
        internal static string ConvertToPlainText(SecureString value)
        {
            string unsecureString = string.Empty;
            // ZeroFreeBSTR wipes the unmanaged copy, but the returned managed string stays in
            // memory until collected.
            IntPtr bstr = Marshal.SecureStringToBSTR(value);

            try
            {
                unsecureString = Marshal.PtrToStringBSTR(bstr);
            }
            finally
            {
                Marshal.ZeroFreeBSTR(bstr);
            }

            return unsecureString;
        }
    }
}
