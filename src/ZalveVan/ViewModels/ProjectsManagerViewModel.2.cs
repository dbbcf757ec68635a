/*
 * Lists the controller's projects as ProjectViewModel instances and offers three commands over
 * them. Import lets the user pick an archive, unpacks it into ProjectDirectory and rebuilds the
 * list. Open opens the single selected project, and Save packs the directories of all selected
 * projects into one archive file. The list is built on the first read of Projects and replaced as
 * a whole after an import, with a Projects change notification so bindings read the new
 * collection. Open and Save receive the view's selection as an ObservableCollection of object, and
 * their CanExecute checks require exactly one or at least one selected item.
 */
using MyToolkit.Model;
using Pelvilor.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Collections.ObjectModel;
using Pelvilor.DataModel;
using Pelvilor.Resources;

namespace ZalveVan.ViewModels
{
    sealed class ProjectsManagerViewModel : ObservableObject
    {
        /// <summary>
        /// Stays null until Projects is first read; Import replaces it with a fresh collection.
        /// </summary>
        ObservableCollection<ProjectViewModel> projects;
        readonly IProjectController projectController;
        readonly IDialogService dialogService;
        ICommand deSerializeCommand;
        ICommand openProjectCommand;
        string projectDirectory;
        ICommand serializeCommand;

        public ProjectsManagerViewModel(IProjectController projectController, IDialogService dialogService)
        {
            this.projectController = projectController;
            this.dialogService = dialogService;

            DeSerializeCommand = new DelegateCommand(Import);
            // Both selection-based commands pass the same selection collection to their CanExecute
            // and Execute delegates.
            OpenProjectCommand = new DelegateCommand<ObservableCollection<object>>(Open, CanOpen);
            SerializeCommand = new DelegateCommand<ObservableCollection<object>>(Save, CanSave);
        }

        public ICommand DeSerializeCommand
        {
            get { return deSerializeCommand; }
            private set
            {
                if(Equals(deSerializeCommand, value))
                    return;
                deSerializeCommand = value;
                RaisePropertyChanged();
            }
        }

        public ICommand OpenProjectCommand
        {
            get { return openProjectCommand; }
            private set
            {
                if(Equals(openProjectCommand, value))
                    return;
                openProjectCommand = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Import unpacks into whatever value this holds when it runs. Setting an ordinally equal
        /// string raises no notification.
        /// </summary>
        public string ProjectDirectory
        {
            get { return projectDirectory; }
            set
            {
                if(string.Equals(projectDirectory, value, StringComparison.Ordinal))
                    return;
                projectDirectory = value;
                RaisePropertyChanged();
            }
        }

        public ObservableCollection<ProjectViewModel> Projects
        {
            get
            {
                if (projects == null)
                {
                    projects = GetProjects();
                }
                return projects;
            }
        }

        public ICommand SerializeCommand
        {
            get { return serializeCommand; }
            private set
            {
                if(Equals(serializeCommand, value))
                    return;
                serializeCommand = value;
                RaisePropertyChanged();
            }
        }

        bool CanOpen(ObservableCollection<object> arg)
        {
            // Enabled only for a single selection, which Open then takes as its first item.
            return (arg.Count == 1);
        }

        bool CanSave(ObservableCollection<object> arg)
        {
            // Any non-empty selection enables Save, and Save then casts every selected item to
            // ProjectViewModel.
            return arg.Any();
        }

        ObservableCollection<ProjectViewModel> GetProjects()
        {
            // Each wrapper shares this controller and dialog service, so removals made inside a
            // project go through the same controller.
            var ps = projectController.Projects;
            var coll = new ObservableCollection<ProjectViewModel>();
            foreach (var p in ps)
            {
                coll.Add(new ProjectViewModel(p, projectController, dialogService));
            }
            return coll;
        }

        void Import()
        {
            // The filter joins the localized file-type label and the file pattern in the
            // description|pattern form used by file dialogs.
            string filtr = LocalizationResources.Instance["FileType_DesignerFile"] + "|" + ProjectConstants.PFPattern;

            var filePath = DialogHelper.GetOpenFilePath(filtr, string.Empty);
            // A null path skips the import and leaves the current list unchanged.
            if (filePath != null)
            {
                // restore project
                ZipHelper.Unpack(filePath, ProjectDirectory, ZipHelper.ExtractExistingFile.InvokeExtractProgressEvent);
                // A new collection replaces the old one instead of being updated in place. That is
                // why the explicit "Projects" notification is needed for bound views to pick it
                // up.
                projects = GetProjects();
                RaisePropertyChanged("Projects");
            }
        }

        void Open(ObservableCollection<object> selectedItems)
        {
            // A first item that is not a ProjectViewModel makes Open do nothing.
            var first = selectedItems.FirstOrDefault() as ProjectViewModel;
            if (first != null)
            {
                projectController.OpenProject(first.Path);
            }
        }

        void Save(ObservableCollection<object> selectedItems)
        {
            string filePath = DialogHelper.GetSaveFilePath(LocalizationResources.Instance["FileType_DesignerFile"] + "|" + ProjectConstants.PFPattern, null, string.Empty);
            if (filePath != null)
            {
                List<string> paths = new List<string>(selectedItems.Count);
                foreach (var i in selectedItems)
                {
                    // This is a direct cast, so a selected item of any other type throws
                    // InvalidCastException.
                    var pvm = (ProjectViewModel)i;
                    // The project's directory is collected, not its file path, so the archive
                    // holds each selected project's whole directory.
                    paths.Add(pvm.Dir);
                }

                // save project
                ZipHelper.Pack(paths, filePath, 0);
            }
        }
    }
}
