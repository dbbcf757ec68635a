/*
 * Names eight file and project commands as plain enum values.
 */
namespace Licensing
{
    internal enum FileCommand
    {
        /// <summary>
        /// Value zero, so default(FileCommand) is New.
        /// </summary>
        New,
        OpenFile,
        OpenProject,
        ProjectsManager,
        CloseProject,
        Save,
        SaveAs,
        SaveToProject
    }
}
