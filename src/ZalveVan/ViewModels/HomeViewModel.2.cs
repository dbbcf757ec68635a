/*
 * Drives the Home tab, which offers a country selector, product-category commands and a list of
 * recent files or project items. The constructor subscribes to project open/close and recent-file
 * change events, and each handler raises change notifications so the view re-reads the list and
 * its header. OnTabPageCreated must run before CountryCode is changed, because the setter writes
 * the tab header through the stored context. Category commands reuse an already open work tab for
 * that view model type, or create one on first use.
 */
using SyneLin.Common;
using PrideZa.Diagnostics;
using Licensing;
using Pelvilor.Common;
using Pelvilor.Common.Events;
using Pelvilor.Common.Tabs;
using Pelvilor.DataModel;
using Pelvilor.MezzanineFloors;
using Pelvilor.Purlins;
using Pelvilor.SideRails;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Unity;

namespace ZalveVan.ViewModels
{
	/// <summary>
	/// model for window Home
	/// </summary>
	internal sealed class HomeViewModel : BindableBase, ITabPageViewModel
	{
		private static readonly IIdeaLogger logger = IdeaLogFactory.Default.CreateLogger(typeof(HomeViewModel).FullName!);

		private readonly IApplicationSettings applicationSettings;
		private readonly IUnityContainer container;
		private readonly IEventAggregator eventAggregator;
		private readonly IDialogService dialogService;
		private readonly IProjectController projectController;
		private readonly IProjectItemDispatcherTabService projectItemDispatcherTabService;
		private readonly IRecentFilesManager recentFilesManager;
		private readonly ITabService tabService;
		/// <summary>
		/// Seeded from the application settings in the constructor and written back to them by the
		/// CountryCode setter.
		/// </summary>
		private CountryCode countryCode;
		private ITabPageContext context;

		public HomeViewModel(
			IApplicationSettings applicationSettings,
			ITabService tabService,
			IProjectController projectController,
			IRecentFilesManager recentFilesManager,
			IDialogService dialogService,
			IProjectItemDispatcherTabService projectItemDispatcherTabService,
			IUnityContainer container,
			IEventAggregator eventAggregator)
		{
			countryCode = applicationSettings.CountryCode;
			this.applicationSettings = applicationSettings;
			this.tabService = tabService;
			this.projectController = projectController;
			this.recentFilesManager = recentFilesManager;
			this.dialogService = dialogService;
			this.projectItemDispatcherTabService = projectItemDispatcherTabService;
			this.container = container;
			this.eventAggregator = eventAggregator;

			// The command passes its bound category to ActionCommandCanExecute, so buttons for
			// unlicensed categories, ClimaLoads or a null parameter are disabled.
			ActionCommand = new DelegateCommand<ProductCategory?>(ActionCommandExecute, ActionCommandCanExecute);

			OpenRecentFileCommand = new DelegateCommand<RecentFileRecord>(OpenRecentFileCommandExecute);
			OpenDocumentCommand = new DelegateCommand<string>(OpenDocumentCommandExecuted);

			projectController.ProjectClosed += ProjectController_ProjectClosedOpened;
			projectController.ProjectOpened += ProjectController_ProjectClosedOpened;

			recentFilesManager.RecentFilesChanged += RecentFilesManager_RecentFilesChanged;
		}

		public DelegateCommand<ProductCategory?> ActionCommand { get; }

		public CountryCode CountryCode
		{
			get => countryCode;
			set
			{
				if (countryCode == value)
					return;

				if (SetProperty(ref countryCode, value))
				{
					// Only a real change is persisted, shown as the tab title and announced to
					// CountryCodeChangedEvent subscribers.
					applicationSettings.CountryCode = countryCode;
					context.Header = value;
					eventAggregator.GetEvent<CountryCodeChangedEvent>().Publish();
				}
			}
		}

		public ICommand OpenDocumentCommand { get; }

		public DelegateCommand<RecentFileRecord> OpenRecentFileCommand { get; }

		public IEnumerable<RecentFileRecord> RecentFiles
		{
			get
			{
				// With a project open, its items replace the history; Select is lazy, so each
				// enumeration builds fresh records from the items current at that moment.
				var project = projectController.Project;
				if (project != null)
					return project.ProjectItems.Select((c) => new RecentFileRecord(c.PathUri));

				return recentFilesManager.RecentFiles;
			}
		}

		/// <summary>
		/// Header of the right table in the Home tab - recent projects or project items when project opened.
		/// </summary>
		public string RecentOrProjectItemsHeader => projectController.Project != null ? Resources.Strings.Home.ProjectItems : Resources.Strings.Home.RecentFiles;

		public void OnTabPageCreated(ITabPageContext ctx)
		{
			context = ctx;
			context.Header = applicationSettings.CountryCode; // set the initial title
			// The Home tab stays open for the whole session; closing is refused with the given
			// message.
			context.DisableClose(Resources.Strings.Home.CannotCloseHomeTab);
		}

		private static bool IsCategoryLicensed(ProductCategory? category)
		{
			// Converts the category to the feature number passed to LicenseChecker; null and any
			// unlisted category get -1.
			int feature = category switch
			{
				ProductCategory.Purlins => 4,
				ProductCategory.SideRails => 5,
				ProductCategory.MezzanineFloors => 3,
				ProductCategory.ClimaLoads => 2,
				_ => -1
			};
			return LicenseChecker.IsFeatureEnabled(feature);
		}

		private bool ActionCommandCanExecute(ProductCategory? category)
		{
			// ClimaLoads has a feature number, yet it is never actionable from this command.
			if (!category.HasValue || category == ProductCategory.ClimaLoads)
				return false;
			return IsCategoryLicensed(category);
		}

		private void ActionCommandExecute(ProductCategory? category)
		{
			switch (category)
			{
				case ProductCategory.Purlins:
					SwitchTab(typeof(PurlinsTabPageViewModel));
					logger.Info(category.ToString());
					break;

				case ProductCategory.SideRails:
					SwitchTab(typeof(SideRailsTabPageViewModel));
					logger.Info(category.ToString());
					break;

				case ProductCategory.MezzanineFloors:
					SwitchTab(typeof(MezzanineFloorsTabPageViewModel));
					logger.Info(category.ToString());
					break;

				// Only Purlins, SideRails and MezzanineFloors open a tab; any other value,
				// including null, throws.
				default:
					throw new ArgumentOutOfRangeException(nameof(category));
			}
		}

		private void OpenDocumentCommandExecuted(string path)
		{
			try
			{
				// UseShellExecute lets the operating system open the path with whatever handler is
				// associated with it, rather than treating it as an executable.
				Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
			}
			catch (Exception e)
			{
				// Failures are logged and swallowed, so a bad path never escapes the command.
				logger.Error($"Failed to open document: {path}", e);
			}
		}

		private void OpenRecentFileCommandExecute(RecentFileRecord record)
		{
			var path = record.Path;
			// A history entry whose file has gone away is offered for removal instead of being
			// opened.
			if (!System.IO.File.Exists(path))
			{
				var message = string.Format(Resources.Strings.Home.DoYouWantToRemoveFileFromHistoryMessageFormat, path);
				var result = dialogService.ShowMessageBox(message, null, MessageBoxButton.YesNo, MessageBoxImage.Question);
				if (result == MessageBoxResult.Yes)
					recentFilesManager.RemoveRecentFile(record);
			}
			else
			{
				// Wraps the path in a project item and either opens a new tab for it or focuses
				// the tab already showing it.
				projectItemDispatcherTabService.OpenPathOrFocus(projectController.CreateProjectItem(path));
			}
		}

		private void ProjectController_ProjectClosedOpened(object? sender, EventArgs e)
		{
			RaisePropertyChanged(nameof(RecentFiles));
			RaisePropertyChanged(nameof(RecentOrProjectItemsHeader));
		}

		private void RecentFilesManager_RecentFilesChanged(object? sender, EventArgs e)
		{
			// BeginInvoke posts the notification to the application's dispatcher asynchronously,
			// so it runs on the UI thread whatever thread raised the event.
			Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
			{
				RaisePropertyChanged(nameof(RecentFiles));
			}));
		}

		private void SwitchTab(Type type)
		{
			// Looks for an existing tab of this view model type first, so each category has at
			// most one tab opened through this method.
			var tab = tabService.GetBy(type);

			if (tab != null)
			{
				tab.Activate();
			}
			else
			{
				var instance = container.Resolve(type);
				tab = tabService.CreateWork(null, false);
				var ok = tab.TryOpen(instance);

				// Debug.Assert only checks in debug builds; in release a failed TryOpen goes
				// unnoticed.
				Debug.Assert(ok);
			}
		}
	}
}
