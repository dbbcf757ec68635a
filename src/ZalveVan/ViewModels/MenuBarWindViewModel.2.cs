using Prism.Commands;
using Prism.Mvvm;
using Pelvilor.Common;
using System;
using Pelvilor.DataModel;
using System.Windows;
using System.Linq;
using Pelvilor.DataModel.Wind;
using Prism.Events;
using Licensing;

namespace ZalveVan.ViewModels
{
    /// <summary>
    /// A view model for the menubar.
    /// </summary>
    /// <seealso cref="Prism.Mvvm.BindableBase" />
    internal sealed partial class MenuBarWindViewModel : BindableBase
    {
        #region === Properties ===
        /// <summary>
        /// Extensions are listed without the dot; the dialog filter adds "*." to each.
        /// </summary>
        private static readonly string[] WindFileExtensions = { "wndx" };

        private IModuleViewModel moduleViewModel;
        private readonly IProjectController _projectController;
        private readonly IApplicationSettings _settings;
        private readonly IDialogService _dialogService;
        private readonly IProjectItemDispatcherTabService _projectItemDispatcherTabService;
        private readonly IEventAggregator _eventAggregator;
        private CountryCode countryCode;

        public IModuleViewModel ModuleViewModel
        {
            get => moduleViewModel;
            set
            {
                // Skips the change notification when the same instance is assigned again.
                if (moduleViewModel == value)
                    return;

                moduleViewModel = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the location at which profiles will be computed.
        /// </summary>
        public CountryCode CountryCode
        {
            get => countryCode;
            set
            {
                // Raises PropertyChanged only on a real change, so bindings are not refreshed for
                // an equal value.
                if (countryCode == value)
                    return;
                countryCode = value;
                RaisePropertyChanged();
            }
        }
        #endregion

        #region === DelegateCommands ===
        /// <summary>
        /// Gets the command that handles the Print Project button.
        /// </summary>
        public DelegateCommand<ProfileSource?> PrintInfoCommand { get; }
        /// <summary>
        /// Gets the command that handles the Project button.
        /// </summary>
        public DelegateCommand<FileCommand?> ProjectCommand { get; }
        /// <summary>
        /// Gets the command that handles the Tools button.
        /// </summary>
        public DelegateCommand<SettingsKind?> ToolsCommand { get; }
        /// <summary>
        /// Gets the command that handles the Help button.
        /// </summary>
        public DelegateCommand<HelpMenuItem?> HelpCommand { get; }
        #endregion
        #region === .Ctors ===

        /// <summary>
        /// Initializes a new instance of the <see cref="MenuBarWindViewModel"/> class.
        /// </summary>
        /// <param name="projectController">The service responsible for the currently opened project.</param>
        /// <param name="settings">The application settings service.</param>
        /// <param name="dialogService">The service responsible for showing dialogs.</param>
        /// <param name="projectItemDispatcherTabService">The service that dispatches project items to tabs.</param>
        /// <param name="eventAggregator">The event aggregator.</param>
        public MenuBarWindViewModel(IProjectController projectController, IApplicationSettings settings,
            IDialogService dialogService,
            IProjectItemDispatcherTabService projectItemDispatcherTabService,
            IEventAggregator eventAggregator)
        {
            _projectController = projectController;
            _settings = settings;
            _dialogService = dialogService;
            _projectItemDispatcherTabService = projectItemDispatcherTabService;
            _eventAggregator = eventAggregator;

            // Commands

            ProjectCommand = new DelegateCommand<FileCommand?>(cmd_ProjectCommand, ProjCommand_CanExecute);
        }
        #endregion
        #region === Implementation ===

        // Project 

        #region === Open existing WND (file) ===
        /// <summary>
        /// Lets the user pick a wind file and opens it.
        /// </summary>
        private void cmd_OpenWNDFile()
        {
            // With the single extension "wndx" this builds "All related files (*.wndx)|*.wndx".
            // The text before '|' is what the dialog shows, and the patterns after it do the
            // filtering. Several patterns are joined with ';'.
            string[] patterns = WindFileExtensions.Select(extension => "*." + extension).ToArray();
            string filter = string.Concat(
                "All related files",
                " (",
                string.Join(";", patterns),
                ")|",
                string.Join(";", patterns));

            // A null or empty path means no file was chosen, and nothing is opened.
            string filePath = _dialogService.OpenFileDialog(filter, LabelHolder.LabelText);
            if (!string.IsNullOrEmpty(filePath))
                cmd_OpenWNDFile(filePath);
        }

        /// <summary>
        /// Opens the wind file at the given path, provided it was created for the current country.
        /// </summary>
        private void cmd_OpenWNDFile(string filePath)
        {
            // The file is opened through the controller before its content is checked. A model
            // that is not a WindLoad then throws instead of being shown.
            IProjectItem projectItem = _projectController.OpenFile(filePath);
            WindLoad windLoad = projectItem.Model as WindLoad;
            if (windLoad == null)
                throw new InvalidOperationException("The file does not contain wind loads.");

            // A file made for another country is refused with a message and never reaches the
            // module view. Argument {0} is the current country and {1} is the file's country.
            if (windLoad.CountryCode != CountryCode)
            {
                MessageBox.Show(
                    string.Format("The file was created for country {1}, but the current country is {0}.", CountryCode, windLoad.CountryCode),
                    null, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // ModuleViewModel must be assigned before any file or save command runs.
            ModuleViewModel.OpenProjectItem(projectItem);
        }
        #endregion

        /// <summary>
        /// Executes the <see cref="ProjectCommand" /> command.
        /// </summary>
        /// <param name="parameter">The optional parameter that is passed to a command invoking the handler.</param>
        private void cmd_ProjectCommand(FileCommand? parameter)
        {
            // A null parameter does nothing. OpenProject, ProjectsManager and CloseProject are
            // also accepted here without any action.
            if (parameter != null)
                switch (parameter)
                {
                    case FileCommand.OpenProject:
                    case FileCommand.ProjectsManager:
                    case FileCommand.CloseProject:
                        break;
                    case FileCommand.OpenFile:
                        cmd_OpenWNDFile();
                        break;
                    case FileCommand.Save:
                        // The flag tells Save (false) apart from Save As (true).
                        ModuleViewModel.SaveProject(false);
                        break;
                    case FileCommand.SaveAs:
                        ModuleViewModel.SaveProject(true);
                        break;
                    case FileCommand.SaveToProject:
                        ModuleViewModel.SaveToProject();
                        break;
                    default:
                        break;
                }
        }
        #endregion
    }
}
