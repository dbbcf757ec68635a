/*
 * Owns the Project property and the operations around it: creating one from a path and name or for
 * the user or through UI, opening, saving, closing and listing projects. It also adds, opens,
 * saves and removes project items, and it raises ProjectOpened and ProjectClosed.
 */
using System;
using System.Collections.Generic;

namespace Pelvilor.Common
{
    public interface IProjectController
    {
        event EventHandler ProjectClosed;

        event EventHandler ProjectOpened;

        IProject Project { get; }

        void AddToProject(IProjectItem item, bool save);

        IProject CreateProject(string path, string name);

        IProject CreateUserProject(string name);

        IProject CreateProjectUI();
        IList<IProject> GetAllProjectsInfo();
        string GetProjectItemPath(IProjectItem item);
        IProjectItem OpenItem(string path);
        void SaveItem(IProjectItem projectItem);

        void ShowProjectInfoUI();

        void CloseProject();

        void SaveProject();

        void OpenProject(string path);

        void RemoveFromProject(IProject project, IProjectItem projectItem, bool removePermanently = true);
    }
}
