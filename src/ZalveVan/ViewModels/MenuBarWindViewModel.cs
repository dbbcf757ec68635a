/*
 * Menu-bar view model for the wind module. It routes Project menu choices to the current module
 * view model and opens wind-load files. OnProject dispatches each ProjectMenu value. OpenFile goes
 * through a file dialog to OnOpenFile(path), which loads the item through the project controller
 * and checks that it holds a WindLoad with this menu's CountryCode. It then hands the item to
 * ModuleViewModel.Open. CountryCode and ModuleViewModel are set from outside and must be in place
 * before a command runs.
 */
using System;
using System.Linq;
using System.Windows;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using ZalveVan.Enums;

using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Wind;
using Pelvilor.Resources.Properties;

namespace ZalveVan.ViewModels
{
	internal class MenuBarWindViewModel : BindableBase
	{
        private CountryCode _countryCode;
        private IModuleViewModel _moduleViewModel;
        private readonly IProjectController _projectController;
        private readonly IApplicationSettings _applicationSettings;
        private readonly IDialogService _dialogService;
        private readonly IProjectItemDispatcherTabService _projectItemTabService;
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Extensions offered by the open-file dialog; each entry becomes a "*" pattern in the
        /// filter.
        /// </summary>
        private static readonly string[] ProjectFileExtensions = { ".pfdw" };

        #region Commands

        public DelegateCommand<PrintInfoMenu?> PrintInfoCommand { get; }

        public DelegateCommand<ProjectMenu?> ProjectCommand { get; }

        public DelegateCommand<ToolsMenu?> ToolsCommand { get; }

        public DelegateCommand<HelpMenu?> HelpCommand { get; }
		#endregion Commands

		public CountryCode CountryCode
		{
			get => _countryCode;
			set
			{
				if (_countryCode == value)
					return;

				_countryCode = value;
				OnPropertyChanged(nameof(CountryCode));
			}
		}

		public IModuleViewModel ModuleViewModel
		{
			get => _moduleViewModel;
			set
			{
				if (Equals(_moduleViewModel, value))
					return;

				_moduleViewModel = value;
				OnPropertyChanged(nameof(ModuleViewModel));
			}
		}

        public MenuBarWindViewModel(IProjectController projectController, IApplicationSettings applicationSettings,
            IDialogService dialogService, IProjectItemDispatcherTabService projectItemTabService, IEventAggregator eventAggregator)
		{
            _projectController = projectController;
            _applicationSettings = applicationSettings;
            _dialogService = dialogService;
            _projectItemTabService = projectItemTabService;
            _eventAggregator = eventAggregator;

            // ProjectCommand pairs OnProject with CanProject, which keeps SaveToProject disabled
            // until the controller has a project.
            ProjectCommand = new DelegateCommand<ProjectMenu?>(OnProject, CanProject);
        }

		#region Methods

        private void OnOpenFile()
        {
            // Builds the dialog filter. With the one extension ".pfdw", files is ["*.pfdw"] and
            // the filter reads "<PelvilorFile text> (*.pfdw)|*.pfdw": the part before the bar is
            // the label and the part after it holds the patterns.
            var files = ProjectFileExtensions.Select(x => "*" + x).ToArray();
            var filter = $"{Resources.PelvilorFile} ({string.Join(", ", files)})|{string.Join(";", files)}";

            var path = _dialogService.ShowFileDialog(filter, null);
            // A cancelled dialog yields null or empty, and then nothing is opened.
            if (!string.IsNullOrEmpty(path))
            {
                OnOpenFile(path);
            }
        }

        private void OnOpenFile(string path)
        {
            var item = _projectController.OpenItem(path);
            var data = item.Data as WindLoad;
            // Any item whose Data is not a WindLoad, including null Data, ends in an exception
            // rather than a message.
            if (data == null)
            {
                throw new Exception("Invalid file format.");
            }

            // A file saved under another country code is refused with an error box naming both
            // codes, and the module is left unchanged.
            if (data.CountryCode != CountryCode)
            {
                Pelvilor.Common.MessageBox.Show(string.Format(Resources.DifferentCountryCodeMessage2, CountryCode, data.CountryCode), null, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            ModuleViewModel.Open(item);
        }

        private bool CanProject(ProjectMenu? param)
        {
            // True for every entry but SaveToProject, including null; SaveToProject needs an open
            // project in the controller.
            return param != ProjectMenu.SaveToProject || _projectController.Project != null;
        }

        private void OnProject(ProjectMenu? param)
        {
            // A null or unlisted entry matches no case and does nothing; Save passes false and
            // SaveAs passes true to ModuleViewModel.Save.
            switch (param)
            {
                case ProjectMenu.OpenFile:
                    OnOpenFile();
                    break;
                case ProjectMenu.Save:
                    ModuleViewModel.Save(false);
                    break;
                case ProjectMenu.SaveAs:
                    ModuleViewModel.Save(true);
                    break;
                case ProjectMenu.SaveToProject:
                    ModuleViewModel.SaveToProject();
                    break;
            }
        }
        #endregion
    }
}
