namespace Licensing
{
    /// <summary>
    /// Passwords kept in the licence files are protected for the current Windows user, as the
    /// sign-in's credential storage (App.ProtectedStringCodec) does it.
    /// </summary>
    internal static class PasswordProtection
    {
        public static string Encrypt(string password)
            => password == null ? null : App.ProtectedStringCodec.EncryptSecureString(App.ProtectedStringCodec.ToSecureString(password));

        /// <summary>
        /// A value that cannot be unprotected reads as "".
        /// </summary>
        public static string Decrypt(string protectedPassword)
            => App.ProtectedStringCodec.ConvertToPlainText(App.ProtectedStringCodec.UnprotectSecureString(protectedPassword));
    }
}
