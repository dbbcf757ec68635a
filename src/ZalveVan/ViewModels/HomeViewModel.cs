/*
 * Backs the Home tab page. It offers commands that open a module's home view in a tab, gated by a
 * licence check, and commands that open a document through the shell or reopen a recent file. It
 * lists the open project's items when a project is loaded and the recent files otherwise, and
 * refreshes that list when a project opens or closes or the recent-file list changes. It keeps the
 * country code in sync across the application settings, this tab page's context and an aggregated
 * event. OnTabPageCreated must run before CountryCode is set, because the setter writes to the
 * stored context.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using PrideZa.Diagnostics;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Pelvilor.Common;
using Pelvilor.Purlins.Views;
using Pelvilor.SideRails.Views;
using ZalveVan.Properties;
using Pelvilor.Universal.Views;
using Pelvilor.MezzanineFloors.Views;
using Unity;
using Pelvilor.Resources;
using Pelvilor.Common.Events;
using Pelvilor.DataModel;
using Pelvilor.Common.Tabs;
using Pelvilor.Common.Protection;

namespace ZalveVan.ViewModels
{
    internal class HomeViewModel : BindableBase, ITabPageViewModel
    {
        /// <summary>
        /// Static, so every instance shares it; OnAction uses it to record which module screen was
        /// opened.
        /// </summary>
        private static readonly IIdeaLogger logger = IdeaDiagnostics.GetLogger("zalvevan.viewmodels");

        private readonly IApplicationSettings _applicationSettings;
        private readonly IUnityContainer _container;
        private readonly IEventAggregator _eventAggregator;
        private readonly IDialogService _dialogService;
        private readonly IProjectController _projectController;
        private readonly IProjectItemDispatcherTabService _projectItemDispatcherTabService;
        private readonly IRecentFilesManager _recentFilesManager;
        private readonly ITabService _tabService;

        /// <summary>
        /// Backing field for CountryCode, seeded from the application settings in the constructor.
        /// </summary>
        private CountryCode _countryCode;
        /// <summary>
        /// Assigned only in OnTabPageCreated; the CountryCode setter dereferences it, so setting
        /// CountryCode earlier throws a NullReferenceException.
        /// </summary>
        private ITabPageContext _tabPageContext;

        public HomeViewModel(IApplicationSettings applicationSettings, 
            ITabService tabService,
            IProjectController projectController, 
            IRecentFilesManager recentFilesManager, 
            IDialogService dialogService,
            IProjectItemDispatcherTabService projectItemDispatcherTabService,
            IUnityContainer unityContainer,
            IEventAggregator eventAggregator)
        {
            _countryCode = applicationSettings.CountryCode;

            _applicationSettings = applicationSettings;
            _tabService = tabService;
            _projectController = projectController;

            _recentFilesManager = recentFilesManager;

            _dialogService = dialogService;
            _projectItemDispatcherTabService = projectItemDispatcherTabService;

            _container = unityContainer;
            _eventAggregator = eventAggregator;


            // CanAction decides whether the bound control is enabled for its category parameter,
            // so null or unlicensed categories cannot execute.
            ActionCommand = new DelegateCommand<ProductCategory?>(OnAction, CanAction);
            OpenRecentFileCommand = new DelegateCommand<RecentFileRecord>(OnOpenRecentFile);
            OpenDocumentCommand = new DelegateCommand<string>(OnOpenDocument);

            // Opening and closing a project both change which list RecentFiles returns and which
            // header it uses, so both events share one handler.
            _projectController.ProjectOpened += UpdateProjectRelatedProperties;
            _projectController.ProjectClosed += UpdateProjectRelatedProperties;
            // The handler marshals to the UI dispatcher, so the manager may raise this event from
            // any thread.
            _recentFilesManager.OnRecentFilesChanged += OnRecentFilesChanged;
        }

        public DelegateCommand<ProductCategory?> ActionCommand { get; }

        public CountryCode CountryCode
        {
            get => _countryCode;
            set
            {
                // SetProperty also rejects equal values; this guard just returns before any of the
                // later steps run.
                if (_countryCode == value)
                {
                    return;
                }

                if (SetProperty(ref _countryCode, value))
                {
                    // The order is settings, then tab context, then the event. The event carries
                    // no payload, so subscribers must read the new value from settings or the
                    // context.
                    _applicationSettings.CountryCode = _countryCode;
                    _tabPageContext.CountryCode = value;
                    _eventAggregator.GetEvent<CountryCodeChangedEvent>().Publish();
                }
            }
        }

        public ICommand OpenDocumentCommand { get; }

        public DelegateCommand<RecentFileRecord> OpenRecentFileCommand { get; }

        public IEnumerable<RecentFileRecord> RecentFiles
        {
            get
            {
                // With a project open, each project item's Path is wrapped in a new
                // RecentFileRecord. The Select is lazy, so the records are rebuilt every time the
                // binding enumerates the sequence.
                return _projectController.Project != null
                    ? _projectController.Project.GetProjectItems().Select(x => new RecentFileRecord() { FileName = x.Path })
                    : _recentFilesManager.MyRecentFiles;
            }
        }

        public string RecentOrProjectItemsHeader
        {
            get
            {
                // Uses the same project-open test as RecentFiles, which is why
                // UpdateProjectRelatedProperties raises both together.
                return _projectController.Project != null
                    ? Pelvilor.Resources.Properties.Resources.ProjectItems
                    : Pelvilor.Resources.Properties.Resources.RecentFiles;
            }
        }

        #region ITabPageViewModel

        public void OnTabPageCreated(ITabPageContext ctx)
        {
            _tabPageContext = ctx;
            // The context takes the value from settings, so a new page starts with the persisted
            // country code.
            ctx.CountryCode = _applicationSettings.CountryCode;
            ctx.Title = "Home";
        }

        #endregion

        /// <summary>
        /// Each category maps to a fixed number for LicenseChecker.IsFeatureEnabled. A null or unlisted category
        /// passes -1.
        /// </summary>
        private static bool CanOpenModule(ProductCategory? module)
        {
            int modNumber;
            switch (module)
            {
                case ProductCategory.Purlins:
                    modNumber = 4;
                    break;
                case ProductCategory.SideRails:
                    modNumber = 5;
                    break;
                case ProductCategory.MezzanineFloors:
                    modNumber = 3;
                    break;
                case ProductCategory.Universal:
                    modNumber = 2;
                    break;
                default:
                    modNumber = -1;
                    break;
            }

            // For example, SideRails passes 5 here, and the result decides whether CanAction
            // enables the command.
            return Licensing.LicenseChecker.IsFeatureEnabled(modNumber);
        }

        /// <summary>
        /// The HasValue test runs first, so CanOpenModule is never reached from here with a null
        /// category.
        /// </summary>
        private bool CanAction(ProductCategory? productCategory) => 
            productCategory.HasValue && CanOpenModule(productCategory);

        private void OnAction(ProductCategory? productCategory)
        {
            // Each case opens or reactivates the module tab and then logs the category name, such
            // as "Purlins".
            if (productCategory.HasValue)
            {
                switch (productCategory.Value)
                {
                    case ProductCategory.Purlins:
                        OpenModuleHome(typeof(PurlinsHomeView));
                        logger.LogScreenViewInformation(productCategory.ToString());
                        return;
                    case ProductCategory.MezzanineFloors:
                        OpenModuleHome(typeof(MezzanineFloorsHomeView));
                        logger.LogScreenViewInformation(productCategory.ToString());
                        return;
                    case ProductCategory.SideRails:
                        OpenModuleHome(typeof(SideRailsHomeView));
                        logger.LogScreenViewInformation(productCategory.ToString());
                        return;
                    case ProductCategory.Universal:
                        OpenModuleHome(typeof(UniversalHomeView));
                        logger.LogScreenViewInformation(productCategory.ToString());
                        return;
                }
            }
            // Reached for null or for any category without a case above; CanAction already keeps
            // null from executing.
            throw new NotImplementedException();
        }


        /// <summary>
        /// The shell opens the path or link with its associated handler. Failures are swallowed,
        /// and the message is shown only when the command line contains "talvedex".
        /// </summary>
        private void OnOpenDocument(string obj)
        {
            try
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                {
                    FileName = obj,
                    UseShellExecute = true
                });
            }
            catch (Exception ex)
            {
                if (CommandLineArgs.Contains("talvedex"))
                {
                    Pelvilor.Common.MessageBox.Show($"{obj}\n{ex.Message}");
                }
            }
        }

        private void OnOpenRecentFile(RecentFileRecord file)
        {
            string fileName = file.FileName;

            // For a missing file the user is asked whether to drop the entry. Yes removes the
            // record, and either answer returns without opening anything.
            if (!System.IO.File.Exists(fileName))
            {
                string msg = string.Format(Resources.RecentFileCouldNotBeOpened, fileName);
                if (_dialogService.ShowMessageBox(msg, null, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    _recentFilesManager.RemoveRecord(file);
                }
                return;
            }

            // The controller opens the item and the dispatcher service decides which tab shows it.
            _projectItemDispatcherTabService.Open(_projectController.OpenItem(fileName));
        }

        private void OnRecentFilesChanged(object sender, EventArgs arg)
        {
            // BeginInvoke queues the notification on the UI thread and returns at once, so the
            // binding refresh happens on the thread that owns the view.
            Application.Current.Dispatcher.BeginInvoke(new Action(() => RaisePropertyChanged(nameof(RecentFiles))));
        }

        private void OpenModuleHome(Type homeViewType)
        {
            // Reuses a tab already hosting this view type, so each module home appears in one tab
            // at most.
            ITab tab = _tabService.GetTabWithAPage(homeViewType);

            if (tab != null)
            {
                tab.Activate();
            }
            else
            {
                // Resolved through the container so the view gets its dependencies injected; a new
                // instance is created only when no tab hosts this type.
                object page = _container.Resolve(homeViewType);

                tab = _tabService.NewTab(null, false);
                tab.ChangePage(new DefaultTabPage(page));
            }
        }


        private void UpdateProjectRelatedProperties(object sender, EventArgs e)
        {
            // Both properties depend on whether a project is open, so both are re-read after an
            // open or a close.
            RaisePropertyChanged(nameof(RecentFiles));
            RaisePropertyChanged(nameof(RecentOrProjectItemsHeader));
        }

    }


}
