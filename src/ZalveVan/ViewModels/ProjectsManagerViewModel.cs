/*
 * Lists the stored projects and lets the user open one, export a selection to a zip archive, or
 * import projects from one. Projects is built lazily from the controller's project list, one
 * ProjectViewModel per project, each sharing the same controller and dialog service. The commands
 * take the view's current selection. Export and open require a suitable selection through their
 * can-execute checks, while import extracts into ProjectDirectory and then rebuilds the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using MyToolkit.Model;
using Pelvilor.Common;
using ZalveVan.Properties;

namespace ZalveVan.ViewModels
{
    internal sealed class ProjectsManagerViewModel : ObservableObject
    {
        public ProjectsManagerViewModel(IProjectController projectController, IDialogService dialogService)
        {
            _projectController = projectController;
            _dialogService = dialogService;

            SerializeCommand = new Prism.Commands.DelegateCommand<ObservableCollection<object>>(OnSerializeCommand, CanSerializeCommand);
            DeSerializeCommand = new DelegateCommand(OnDeSerializeCommand);
            OpenProjectCommand = new Prism.Commands.DelegateCommand<ObservableCollection<object>>(OnOpenProjectCommand, CanOpenProjectCommand);
        }

        public ICommand DeSerializeCommand
        {
            get => _deSerializeCommand;
            private set
            {
                if (Equals(_deSerializeCommand, value))
                    return;

                _deSerializeCommand = value;
                RaisePropertyChanged(nameof(DeSerializeCommand));
            }
        }

        public ICommand OpenProjectCommand
        {
            get => _openProjectCommand;
            private set
            {
                if (Equals(_openProjectCommand, value))
                    return;

                _openProjectCommand = value;
                RaisePropertyChanged(nameof(OpenProjectCommand));
            }
        }

        public string ProjectDirectory
        {
            get => _projectDir;
            set
            {
                if (string.Equals(_projectDir, value, StringComparison.Ordinal))
                    return;

                _projectDir = value;
                RaisePropertyChanged(nameof(ProjectDirectory));
            }
        }

        public ObservableCollection<ProjectViewModel> Projects
        {
            get
            {
                // Built on first read; after an import it is replaced with a fresh list and a
                // change is raised.
                if (projects == null)
                {
                    projects = InitProjects();
                }
                return projects;
            }
        }

        public ICommand SerializeCommand
        {
            get => serializeCommand;
            private set
            {
                if (Equals(serializeCommand, value))
                    return;

                serializeCommand = value;
                RaisePropertyChanged(nameof(SerializeCommand));
            }
        }

        /// <summary>
        /// A null selection gives false; opening needs exactly one selected row, so selecting two
        /// rows disables it.
        /// </summary>
        private bool CanOpenProjectCommand(ObservableCollection<object> selection) => selection?.Count == 1;

        /// <summary>
        /// Export is enabled for one or more selected rows and disabled for none or a null
        /// selection.
        /// </summary>
        private bool CanSerializeCommand(ObservableCollection<object> selection) => selection?.Any() == true;

        private ObservableCollection<ProjectViewModel> InitProjects()
        {
            IList<IProject> projectsInfo = _projectController.GetAllProjectsInfo();

            var models = new ObservableCollection<ProjectViewModel>();
            foreach (var projectInfo in projectsInfo)
            {
                models.Add(new ProjectViewModel(projectInfo, _projectController, _dialogService));
            }
            return models;
        }

        private void OnDeSerializeCommand()
        {
            // Nothing happens when the dialog yields null.
            var source = FileFolderDialogHelper.OpenFileDialog(string.Format("{0} (*.zip)|*.zip", Resources.ZipFilesFilter));
            if (source != null)
            {
                // Extracts into ProjectDirectory, overwriting files already there without asking,
                // so imported files replace local ones at the same paths.
                ZipHelper.Decompress(source, _projectDir, ZipHelper.ExtractExistingFile.OverwriteSilently);
                // The list is rebuilt rather than patched, and the change is raised by name so
                // bindings pick up the new collection.
                projects = InitProjects();
                RaisePropertyChanged("Projects");
            }
        }

        private void OnOpenProjectCommand(ObservableCollection<object> selection)
        {
            // Only the first selected row is used, and only if it is a ProjectViewModel.
            if (!(selection.FirstOrDefault() is ProjectViewModel prVM))
                return;

            _projectController.OpenProject(prVM.Path);
        }

        private void OnSerializeCommand(ObservableCollection<object> selection)
        {
            var destination = FileFolderDialogHelper.SaveFileDialog(string.Format("{0} (*.zip)|*.zip", Resources.ZipFilesFilter));

            if (destination != null)
            {
                // Every selected row must be a ProjectViewModel, since the foreach casts each one;
                // the folders of all of them go into the one archive.
                List<string> sourceFolders = new List<string>(selection.Count);

                foreach (ProjectViewModel prVM in selection)
                {
                    sourceFolders.Add(prVM.Dir);
                }

                ZipHelper.CompressDirectory(sourceFolders, destination);
            }
        }

        private readonly IProjectController _projectController;
        private readonly IDialogService _dialogService;

        private ICommand _deSerializeCommand;
        private ICommand _openProjectCommand;
        /// <summary>
        /// Target folder for imports; set through ProjectDirectory before the import command runs.
        /// </summary>
        private string _projectDir;
        private ObservableCollection<ProjectViewModel> projects;
        private ICommand serializeCommand;
    }
}
