namespace PrideZa.Common.Tools
{
    /// <summary>
    /// Whether a user is signed in, and who.
    /// </summary>
    public class AuthenticatedUserStatus
    {
        public bool IsSignedIn { get; set; }

        public string Username { get; set; }
    }
}
