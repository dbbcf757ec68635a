/*
 * Turns off naming-style warning IDE1006 from here on, then defines eight options valued 0 to 7.
 */
#pragma warning disable IDE1006 // Naming Styles

namespace ZalveVan.Enums;

internal enum ProjectMenu
{
    New,
    OpenFile,
    OpenProject,
    ProjectsManager,
    CloseProject,
    Save,
    SaveAs,
    SaveToProject
}
