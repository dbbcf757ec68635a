namespace PrideZa.License.Tools
{
    /// <summary>
    /// The licence client's settings: the sign-in, the proxy, and the features asked for.
    /// </summary>
    public interface IConfigurationOptions
    {
        bool SetLoggingActive { get; set; }

        string Username { get; set; }

        string Password { get; set; }

        bool UseProxy { get; set; }

        string ProxyUrl { get; set; }

        int ProxyPort { get; set; }

        string ProxyUsername { get; set; }

        string ProxyPassword { get; set; }

        bool RememberUsername { get; set; }

        bool KeepSeatReserved { get; set; }

        bool SignedIn { get; set; }

        bool CEx { get; set; }

        bool CEn { get; set; }

        bool PEx { get; set; }

        bool PEn { get; set; }

        bool SEx { get; set; }

        bool SEn { get; set; }

        bool Deve { get; set; }

        bool Edu { get; set; }

        bool Trial { get; set; }
    }
}
