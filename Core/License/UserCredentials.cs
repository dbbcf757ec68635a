namespace License
{
    /// <summary>
    /// The user name and protected password in Authentication.xml.
    /// </summary>
    public class UserCredentials
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
