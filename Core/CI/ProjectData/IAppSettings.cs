using CI.ApplicationSettings;

namespace CI.ProjectData
{
    /// <summary>
    /// The application settings of a project.
    /// </summary>
    public interface IAppSettings
    {
        /// <summary>
        /// The settings of one group (the fire design's are ISteelFireDesignSettings).
        /// </summary>
        object GetSettings(SettingsType type);
    }
}
