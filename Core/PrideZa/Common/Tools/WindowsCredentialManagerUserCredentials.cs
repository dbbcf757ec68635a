namespace PrideZa.Common.Tools
{
    /// <summary>
    /// The sign-in kept in the Windows credential manager.
    /// </summary>
    public class WindowsCredentialManagerUserCredentials
    {
        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
