/*
 * Display wrapper over one project in the project manager; its properties read straight from the
 * IProject, and ProjectItems lists the project's items. RemoveCommand deletes an item after
 * confirmation and drops it from the list. When the deleted item belongs to the controller's open
 * project, that project's items are refreshed too.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using MyToolkit.Model;
using Pelvilor.Common;
using ZalveVan.Properties;

namespace ZalveVan.ViewModels
{
    internal class ProjectViewModel : ObservableObject
    {
        public ICommand RemoveCommand
        {
            get => _removeCommand;
            private set
            {
                if (Equals(_removeCommand, value))
                    return;

                _removeCommand = value;
                RaisePropertyChanged(nameof(RemoveCommand));
            }
        }

        public ProjectViewModel(IProject project, IProjectController projectController, IDialogService dialogService)
        {
            this.project = project;
            _projectController = projectController;
            _dialogService = dialogService;

            RemoveCommand = new Prism.Commands.DelegateCommand<object>(OnRemove);
        }

        public string BuildingSite => project.BuildingSite;

        public string CreatedBy => project.CreatedBy;

        /// <summary>
        /// "d" is the short date pattern of the current culture.
        /// </summary>
        public string Date => project.Date.ToString("d");

        public string Description => project.Description;

        public string Dir => project.Dir;

        public string FileName => project.FileName;

        public string Name => project.Name;

        public string Number => project.Number;

        public string Path => project.Path;

        public ObservableCollection<ProjectItemViewModel> ProjectItems
        {
            get
            {
                // Built on first read and then reused, so later changes to the project's items
                // show here only through OnRemove. GetProjectItems must return a
                // List<IProjectItem>, or the cast throws.
                if (projectsItems == null)
                {
                    projectsItems = new ObservableCollection<ProjectItemViewModel>();
                    foreach (IProjectItem projectItem in (List<IProjectItem>)project.GetProjectItems())
                    {
                        projectsItems.Add(new ProjectItemViewModel(projectItem));
                    }
                }
                return projectsItems;
            }
        }

        private void OnRemove(object obj)
        {
            // Parameters other than a ProjectItemViewModel, including null, are ignored.
            if (!(obj is ProjectItemViewModel pr))
                return;

            // For an item named "Roof", the prompt is "'Roof' " followed by the
            // DeletePermanentlyMessage text.
            string msgBoxMessage = string.Format("'{0}' {1}", pr.Name, Resources.DeletePermanentlyMessage);

            if (Pelvilor.Common.MessageBox.Show(msgBoxMessage, null, MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.OK)
            {
                try
                {
                    // If removal throws, the item stays in the list and the error box names its
                    // path.
                    _projectController.RemoveFromProject(project, pr.Item, true);
                    projectsItems.Remove(pr);

                    // Actualizar en el controlador de proyectos el proyecto actual
                    if (_projectController.Project != null && _projectController.Project.Path == project.Path)
                    {
                        _projectController.Project.RefreshProjectItems();
                    }
                }
                catch (System.Exception ex)
                {
                    string message = string.Format("Cannot delete file\r\n{0}.\r\n{1}", pr.Item.Path, ex.Message);
                    _dialogService.ShowError(message, null);
                }
            }
        }

        private ObservableCollection<ProjectItemViewModel> projectsItems;
        private readonly IProject project;
        private ICommand _removeCommand;
        private readonly IProjectController _projectController;
        private readonly IDialogService _dialogService;
    }
}
