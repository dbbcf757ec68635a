namespace CI.ProjectData
{
    /// <summary>
    /// The application settings of a project.
    /// </summary>
    public interface IAppSettings
    {
    }
}
