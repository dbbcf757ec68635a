namespace CI.ApplicationSettings
{
    /// <summary>
    /// A group of the application's settings, as IAppSettings gives it.
    /// </summary>
    public enum SettingsType
    {
        Fire
    }
}
