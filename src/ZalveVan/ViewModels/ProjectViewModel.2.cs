/*
 * Presents one project for display, with its read-only properties read straight from the wrapped
 * project and Date formatted as day.month.year with 24-hour time. ProjectItems builds one
 * ProjectItemViewModel per project item on first read and then keeps that collection.
 * RemoveCommand takes one of those item view models, asks the user to confirm, and deletes the
 * item through the controller. On success it removes the item from the cached collection and
 * reloads the controller's selected project if it has the same path. Any exception during removal
 * is shown through the dialog service instead of propagating.
 */
using MyToolkit.Model;
using Pelvilor.Common;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

namespace ZalveVan.ViewModels
{
    sealed class ProjectViewModel : ObservableObject
    {
        readonly IProject project;
        readonly IProjectController projectController;
        readonly IDialogService dialogService;
        ICommand removeCommand;
        ObservableCollection<ProjectItemViewModel> projectItems;

        public ProjectViewModel(IProject project, IProjectController projectController, IDialogService dialogService)
        {
            this.project = project;
            this.projectController = projectController;
            this.dialogService = dialogService;

            // The command parameter arrives as object, and Remove ignores any argument that is not
            // a ProjectItemViewModel.
            RemoveCommand = new DelegateCommand<object>(Remove);
        }
        public ICommand RemoveCommand
        {
            get { return removeCommand; }
            private set
            {
                // Assigning the same command instance again raises no change notification.
                if (Equals(removeCommand, value))
                    return;
                removeCommand = value;
                RaisePropertyChanged();
            }
        }
        public string BuildingSite
        {
            get { return project.BuildingSite; }
        }

        public string CreatedBy
        {
            get { return project.CreatedBy; }
        }

        public string Date
        {
            // Two-digit day and month, four-digit year, then hours, minutes and seconds on a
            // 24-hour clock.
            get { return project.Date.ToString("dd.MM.yyyy HH:mm:ss"); }
        }

        public string Description
        {
            get { return project.Description; }
        }

        public string Dir
        {
            get { return project.Dir; }
        }

        public string FileName
        {
            get { return project.FileName; }
        }

        public string Name
        {
            get { return project.Name; }
        }

        public string Number
        {
            get { return project.Number; }
        }

        public string Path
        {
            get { return project.Path; }
        }

        public ObservableCollection<ProjectItemViewModel> ProjectItems
        {
            get
            {
                // The collection is filled only once, so items added to the project later are not
                // listed; removals done through Remove are applied to this cached copy.
                if (projectItems == null)
                {
                    projectItems = new ObservableCollection<ProjectItemViewModel>();
                    foreach (var item in project.ProjectItems)
                    {
                        projectItems.Add(new ProjectItemViewModel(item));
                    }
                }
                return projectItems;
            }
        }

        void Remove(object arg)
        {
            var pivm = arg as ProjectItemViewModel;
            if(pivm == null)
                return;
            // The confirmation text is the localized question followed by the item's path, shown
            // with OK and Cancel buttons.
            var res = Pelvilor.Common.MessageBox.Show(Globalization.Resources.RemoveProjectItemQuestion + " " +
                                  pivm.Path,
                null, MessageBoxButton.OKCancel, MessageBoxImage.Warning);
            if (res == MessageBoxResult.OK)
            {
                try
                {
                    // The delete runs before the list update, so if it throws, the item stays in
                    // the list and the catch block reports the failure.
                    projectController.DeleteProject(project, pivm.ProjectItem, true);

                    projectItems.Remove(pivm);

                    // Only the selected project whose Path matches this one (ordinal,
                    // case-sensitive string equality) is reloaded, so its contents reflect the
                    // removed item.
                    if (projectController.SelectedProject != null)
                    {
                        if (projectController.SelectedProject.Path == project.Path)
                        {
                            projectController.SelectedProject.Reload();
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // The error text combines the localized message, the item's path and the
                    // exception message.
                    string mess = Globalization.Resources.RemoveProjectItemExceptionMessage + " " + pivm.ProjectItem.Path + " " + ex.Message;
                    dialogService.Error(mess, string.Empty);
                }
            }
        }
    }
}
