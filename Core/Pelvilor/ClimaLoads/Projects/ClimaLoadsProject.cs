namespace Pelvilor.ClimaLoads.Projects
{
    /// <summary>
    /// A wind and snow loads project; the shell finds the note of the active module by the name of
    /// ProjectNote.
    /// </summary>
    public class ClimaLoadsProject
    {
        public string ProjectNote { get; set; }
    }
}
