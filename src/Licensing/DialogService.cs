/*
 * Opens the application's modal dialogs over the main window and turns their outcomes into values
 * or saved changes. Most editors go through ShowDialogWindowCore: it wraps a view in a
 * DialogWindow, hands the arguments object to the view's IDialogWindowViewModel, and returns that
 * view model's Result only when the dialog closes with true. The project, settings, user-info and
 * note dialogs build their window directly and act on the result themselves, writing to the
 * project controller, the saved settings or the user info. The main window, project controller,
 * application settings and Unity container come in through the constructor and are shared by every
 * dialog.
 */
namespace Licensing
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using Pelvilor.ClimaLoads;
    using Pelvilor.ClimaLoads.Services;
    using Pelvilor.ClimaLoads.Views.Wind;
    using Pelvilor.Common;
    using Pelvilor.Common.FireResistance;
    using Pelvilor.Common.SandwichPanel;
    using Pelvilor.Common.SideRailsDesigner;
    using Pelvilor.DataModel;
    using Pelvilor.DataModel.Snow;
    using Pelvilor.DataModel.Wind;
    using ZalveVan.Properties;
    using ZalveVan.ViewModels;
    using ZalveVan.Views;
    using Unity;

    internal sealed class DialogService : IDialogService
    {
        internal const string ProjectFolderName = "pelvilor";

        private readonly IApplicationSettings _applicationSettings;
        private readonly IUnityContainer _container;
        private readonly IProjectController _projectController;
        /// <summary>
        /// Used as Owner for the dialogs that set one; the about, project, settings, user-info,
        /// note and report windows are shown without an owner.
        /// </summary>
        private MainWindow _mainWindow;

        public DialogService(MainWindow mainWindow, IProjectController projectController, IApplicationSettings applicationSettings, IUnityContainer container)
        {
            _mainWindow = mainWindow;
            _projectController = projectController;
            _applicationSettings = applicationSettings;
            _container = container;
        }

        public void ShowAboutDialog()
        {
            AboutView aboutView = new AboutView();
            DialogWindow window = new DialogWindow(false, false);
            window.Width = 800;
            window.Height = 500;
            window.Buttons = MessageBoxButton.OK;
            window.Title = "About".Replace('_', '\0');
            window.Content = aboutView;
            window.ShowDialog();
        }

        public void ShowCladdingRulesViolationDialog(object view)
        {
            // The first constructor argument is false, matching what ShowDialogWindowCore passes
            // when an explicit size is given; the fixed 400 by 50 size is set below.
            DialogWindow window = new DialogWindow(false, true);
            window.Content = view;
            window.Owner = _mainWindow;
            window.Buttons = MessageBoxButton.OK;
            window.Width = 400;
            window.Height = 50;
            window.ShowDialog();
        }

        public object ShowDialogWindow(object view, object data, MessageBoxButton? buttons = null)
        {
            // No size, no minimum size and no menu bar, so the window is built with a first
            // constructor argument of true and keeps its default dimensions.
            return ShowDialogWindowCore(view, data, buttons, false, null, null, false, null);
        }

        public string ShowFileDialog(string filter, string path = null)
        {
            return Path.Combine(filter, path);
        }

        public MessageBoxResult ShowMessageBox(string messageText, string caption = null, MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.None)
        {
            return MessageBox.Show(messageText, caption, button, icon);
        }

        public void ShowError(string messageText, string caption = null)
        {
            MessageBox.Show(messageText, caption, MessageBoxButton.OK, MessageBoxImage.Hand);
        }

        public void ShowInfo(string messageText, string caption = null)
        {
            MessageBox.Show(messageText, caption, MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }

        public void ShowNewProjectDialog()
        {
            // The view model gets this service so that it can open further dialogs of its own, and
            // it edits a fresh ProjectInfo rather than an existing one.
            ProjectInfoViewModel viewModel = new ProjectInfoViewModel(_projectController, this);
            viewModel.ProjectInfo = new ProjectInfo();
            DialogWindow window = new DialogWindow(true, false);
            window.Title = "New Project";
            window.Buttons = MessageBoxButton.OKCancel;
            ProjectInfoView projectInfoView = new ProjectInfoView();
            projectInfoView.DataContext = viewModel;
            window.Content = projectInfoView;
            bool? result = window.ShowDialog();
            // ShowDialog returns a nullable bool; cancel and closing the window both give false,
            // and in those cases no project is created.
            if (result == true)
            {
                // The new project goes into the projects folder from the application settings;
                // BindProject runs before SaveProject so that the view model is attached to the
                // created project when it is written out.
                IProject project = _projectController.CreateProject(_applicationSettings.ProjectsFolder, viewModel.ProjectInfo);
                viewModel.BindProject(project);
                _projectController.SaveProject();
            }
        }

        public void ShowProjectManagerDialog()
        {
            ProjectsManagerViewModel viewModel = new ProjectsManagerViewModel(_projectController, this);
            viewModel.ProjectsFolder = _applicationSettings.ProjectsFolder;
            DialogWindow window = new DialogWindow(false, false);
            window.Width = 1000;
            window.Height = 600;
            // A null Buttons value gives the window no standard button row, so any closing or
            // opening of projects is left to the manager view itself.
            window.Buttons = null;
            window.Title = "Projects Manager".Replace('_', '\0');
            ProjectsManagerView projectsManagerView = new ProjectsManagerView();
            projectsManagerView.DataContext = viewModel;
            window.Content = projectsManagerView;
            window.ShowDialog();
        }

        public void ShowReport(string htmlFilePath)
        {
            // Both license values are read as object and only used further if they turn out to be
            // strings; anything else is treated like a missing value.
            object licenseValue = LicenseChecker.GetValue(864);
            object moduleValue = LicenseChecker.GetValue(879);
            string baseUrl = ResourceStrings.Get(4792);
            string licenseKey = licenseValue as string;
            bool useDefault = true;
            // The decision is in two steps: with no license string, useDefault stays true; with
            // one, useDefault becomes true only when the module value is a string ending in the
            // given resource text and the application is not in demo mode.
            if (licenseKey != null)
            {
                string moduleKey = moduleValue as string;
                useDefault = moduleKey != null && moduleKey.EndsWith(ResourceStrings.Get(3599)) && !_applicationSettings.IsDemoMode;
            }
            // When useDefault holds, the base URL is swapped for the other resource string and the
            // key is set to an empty string, so the built URL carries no license value.
            if (useDefault)
            {
                baseUrl = ResourceStrings.Get(4817);
                licenseKey = string.Empty;
            }
            // The URL combines the base, a localized resource looked up in the culture from
            // GetUiCulture, the program version and the key; the report HTML itself is shown from
            // the local file path, which new Uri requires to be absolute.
            string url = ReportUrlBuilder.Build(baseUrl, Resources.ResourceManager.GetString(ResourceStrings.Get(4838), GetUiCulture()), VersionInfoProvider.GetVersion(), licenseKey);
            ReportViewModel reportViewModel = new ReportViewModel();
            reportViewModel.Source = new Uri(htmlFilePath);
            reportViewModel.Url = url;
            ReportView reportView = new ReportView();
            reportView.DataContext = reportViewModel;
            DialogWindow window = new DialogWindow(false, false);
            window.Width = 800;
            window.Buttons = MessageBoxButton.OK;
            window.Content = reportView;
            window.ShowDialog();
        }

        public void ShowSettingsDialog(CountryCode countryCode, bool isHomeTabOnly)
        {
            // An empty saved culture means none was chosen yet, so the dialog is pre-filled with
            // the name derived from the current UI culture.
            string currentCulture = Settings.Default.Culture;
            if (string.IsNullOrEmpty(currentCulture))
            {
                currentCulture = CultureHelper.GetCultureName(CultureInfo.CurrentUICulture);
            }
            // The country code and home-tab flag only go to the view model's constructor; they are
            // not read back after the dialog closes.
            FirstStartViewModel firstStartViewModel = new FirstStartViewModel(countryCode, isHomeTabOnly);
            firstStartViewModel.Culture = currentCulture;
            firstStartViewModel.DefaultCountry = Settings.Default.DefaultCountry;
            firstStartViewModel.UnitSystem = Settings.Default.UnitSystem;
            firstStartViewModel.ShowStartPage = Settings.Default.ShowStartPage;
            FirstStartView firstStartView = new FirstStartView();
            firstStartView.DataContext = firstStartViewModel;
            DialogWindow window = new DialogWindow(true, false);
            window.Title = "Settings".Replace("_", string.Empty);
            window.Content = firstStartView;
            bool? result = window.ShowDialog();
            // Nothing is saved unless the dialog returns true, so cancel leaves every setting as
            // it was.
            if (result == true)
            {
                currentCulture = firstStartViewModel.Culture;
                Settings.Default.Culture = firstStartViewModel.Culture;
                Settings.Default.DefaultCountry = firstStartViewModel.DefaultCountry;
                Settings.Default.UnitSystem = firstStartViewModel.UnitSystem;
                Settings.Default.ShowStartPage = firstStartViewModel.ShowStartPage;
                // Save must run after all four assignments, and ApplyUnitSystem reads
                // Settings.Default.UnitSystem, so it has to follow the assignment above to pick up
                // the new choice.
                Settings.Default.Save();
                ApplyUnitSystem();
                // The application settings get the culture last, after the stored settings are
                // saved and the unit system refreshed.
                _applicationSettings.Culture = currentCulture;
            }
        }

        public SideRailsDesignerResult ShowSideRailsDesignerDialog(SideRailsGeometry geometry, double claddingWeight, WallCladdingType wallCladdingType, SideRailsDesignerSource source)
        {
            SideRailsDesignerView sideRailsDesignerView = new SideRailsDesignerView();
            SideRailsDesignerArgs sideRailsDesignerArgs = new SideRailsDesignerArgs();
            // The designer works on a clone so that edits made and then cancelled never touch the
            // caller's geometry.
            sideRailsDesignerArgs.Geometry = geometry.Clone();
            sideRailsDesignerArgs.CladdingWeight = claddingWeight;
            sideRailsDesignerArgs.WallCladdingType = wallCladdingType;
            sideRailsDesignerArgs.Source = source;
            // On OK the view model's Result is cast to SideRailsDesignerResult; on cancel the cast
            // of null gives null, so callers must check for it.
            return (SideRailsDesignerResult)ShowDialogWindowCore(sideRailsDesignerView, sideRailsDesignerArgs, MessageBoxButton.OKCancel, false, new Size(820, 730), new Size(600, 530));
        }

        public void ShowUserInfoSettings(IProjectItem pi)
        {
            // Null-conditional access makes a missing project item, missing project info or
            // missing stored user info all fall through to the application-wide user info.
            IUserInfo userInfo = pi?.ProjectInfo?.GetUserInfo();
            if (userInfo == null)
            {
                // Without a project item the global user info object itself is edited; with one it
                // is cloned, so edits meant for a project do not change the global defaults.
                userInfo = pi == null ? _applicationSettings.UserInfo : _applicationSettings.UserInfo.Clone();
            }
            UserInfoViewModel userInfoViewModel = new UserInfoViewModel(userInfo);
            DialogWindow window = new DialogWindow(true, false);
            window.Title = "User Info Settings".Replace("_", string.Empty);
            window.Buttons = MessageBoxButton.OKCancel;
            UserInfoView userInfoView = new UserInfoView();
            userInfoView.DataContext = userInfoViewModel;
            window.Content = userInfoView;
            bool? result = window.ShowDialog();
            if (result == true)
            {
                // Bind writes the view model's values into the user info object only after OK.
                userInfoViewModel.Bind();
            }
            // This check runs whatever the dialog returned; the project only takes the user info
            // when IsDirty is set on it.
            if (pi?.ProjectInfo != null)
            {
                if (userInfo.IsDirty)
                {
                    pi.ProjectInfo.SetUserInfo(userInfo);
                }
            }
        }

        public WindLoad ShowWindModuleDialog(ViewState callingView, CountryCode countryCode, WindLoad currentModel, double roofAngle)
        {
            // The wind module view comes from the climate loads service resolved from the
            // container for each call, chosen by country code.
            ModuleViewBase moduleView = _container.Resolve<IClimaLoadsService>().GetWindModuleView(countryCode);
            IHeaderView headerView = moduleView as IHeaderView;
            if (headerView != null)
            {
                // Only module views that also implement IHeaderView have their wind region
                // invalidated before the dialog is opened.
                headerView.InvalidateWindRegion();
            }
            WindLoadDialogArgs windLoadDialogArgs = new WindLoadDialogArgs();
            windLoadDialogArgs.CallingView = callingView;
            windLoadDialogArgs.CurrentModel = currentModel;
            windLoadDialogArgs.CountryCode = countryCode;
            windLoadDialogArgs.RoofAngle = roofAngle;
            MenuBarWindView menuBarWindView = new MenuBarWindView();
            // The menu bar view creates its own DataContext; the cast assumes it is a
            // MenuBarWindViewModel and throws otherwise.
            MenuBarWindViewModel menuBarWindViewModel = (MenuBarWindViewModel)menuBarWindView.DataContext;
            // Sharing the module's view model lets the menu bar act on the same model the dialog
            // edits.
            menuBarWindViewModel.Model = moduleView.ViewModel;
            menuBarWindViewModel.CountryCode = countryCode;
            // The window starts at 900 by 800 and cannot shrink below 900 by 350; no scroll viewer
            // is added and the menu bar goes in above the content.
            return (WindLoad)ShowDialogWindowCore(moduleView, windLoadDialogArgs, null, false, new Size(900, 800), new Size(900, 350), false, menuBarWindView);
        }

        public SnowLoad ShowSnowModuleDialog(ViewState callingView, bool basicSnow, CountryCode countryCode, double loadWidth, SnowLoad currentModel, bool isSnowLoadAc, bool isSnowLoadAcc_2)
        {
            // Follows the same steps as the wind dialog, with the snow module view picked by
            // country code.
            ModuleViewBase moduleView = _container.Resolve<IClimaLoadsService>().GetSnowModuleView(countryCode);
            IHeaderView headerView = moduleView as IHeaderView;
            if (headerView != null)
            {
                headerView.InvalidateWindRegion();
            }
            SnowLoadDialogArgs snowLoadDialogArgs = new SnowLoadDialogArgs();
            snowLoadDialogArgs.CallingView = callingView;
            snowLoadDialogArgs.BasicSnow = basicSnow;
            snowLoadDialogArgs.CountryCode = countryCode;
            snowLoadDialogArgs.LoadWidth = loadWidth;
            snowLoadDialogArgs.CurrentModel = currentModel;
            snowLoadDialogArgs.IsSnowLoadAc = isSnowLoadAc;
            snowLoadDialogArgs.IsSnowLoadAcc_2 = isSnowLoadAcc_2;
            MenuBarSnowView menuBarSnowView = new MenuBarSnowView();
            // The cast assumes the menu bar view's own DataContext is a MenuBarSnowViewModel.
            MenuBarSnowViewModel menuBarSnowViewModel = (MenuBarSnowViewModel)menuBarSnowView.DataContext;
            menuBarSnowViewModel.Model = moduleView.ViewModel;
            menuBarSnowViewModel.CountryCode = countryCode;
            // Returns null when the dialog is not confirmed, or when the module view's DataContext
            // is not an IDialogWindowViewModel.
            return (SnowLoad)ShowDialogWindowCore(moduleView, snowLoadDialogArgs, null, false, new Size(720, 800), new Size(720, 350), false, menuBarSnowView);
        }

        public SandwichPanelData ShowSandwichPanelDialog(SandwichPanelData sandwichPanelData)
        {
            SandwichPanelView sandwichPanelView = new SandwichPanelView();
            SandwichPanelArgs sandwichPanelArgs = new SandwichPanelArgs();
            sandwichPanelArgs.CurrentModel = sandwichPanelData;
            // Width and minimum size are both 500 by 700, so the dialog is opened at its smallest
            // allowed size and cannot be resized smaller.
            return (SandwichPanelData)ShowDialogWindowCore(sandwichPanelView, sandwichPanelArgs, MessageBoxButton.OKCancel, false, new Size(500, 700), new Size(500, 700));
        }

        public FireResistanceData ShowFireResistanceDialog(FireResistanceData fireResistanceData, StabilityRestriction purlinStability, CountryCode countryCode, bool canInputNormalForce)
        {
            FireResistanceView fireResistanceView = new FireResistanceView();
            FireResistanceArgs fireResistanceArgs = new FireResistanceArgs();
            fireResistanceArgs.CurrentModel = fireResistanceData;
            fireResistanceArgs.PurlinStability = purlinStability;
            fireResistanceArgs.CountryCode = countryCode;
            fireResistanceArgs.CanInputNormalForce = canInputNormalForce;
            // The window is opened at its minimum size of 450 by 300; on cancel the caller gets
            // null, not the data it passed in.
            return (FireResistanceData)ShowDialogWindowCore(fireResistanceView, fireResistanceArgs, MessageBoxButton.OKCancel, false, new Size(450, 300), new Size(450, 300));
        }

        public string ShowProjectNoteDialog(string note)
        {
            ProjectNoteViewModel projectNoteViewModel = new ProjectNoteViewModel();
            projectNoteViewModel.MyNote = note;
            ProjectNoteView projectNoteView = new ProjectNoteView();
            projectNoteView.DataContext = projectNoteViewModel;
            DialogWindow window = new DialogWindow(true, false);
            window.Title = "Project Note";
            window.Buttons = MessageBoxButton.OKCancel;
            window.Content = projectNoteView;
            bool? result = window.ShowDialog();
            // Null on cancel lets callers tell cancelling apart from confirming an empty note.
            if (result == true)
            {
                return projectNoteViewModel.MyNote;
            }
            return null;
        }

        public void ShowChangedParametersDialog(IEnumerable<string> parameters)
        {
            // Two rows: the first sizes itself to the heading text and the second takes the rest
            // of the space, so a long list scrolls inside the dialog.
            Grid grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition());
            grid.Children.Add(new TextBlock
            {
                Margin = new Thickness(0.0, 0.0, 0.0, 10.0),
                Text = "The following parameters were recalculated in order to satisfy invariant conditions:",
                TextWrapping = TextWrapping.Wrap
            });
            ScrollViewer scrollViewer = new ScrollViewer
            {
                Content = new ItemsControl { ItemsSource = parameters }
            };
            Grid.SetRow(scrollViewer, 1);
            grid.Children.Add(scrollViewer);
            // The grid has no DataContext set, so no view model is initialized, no title is set
            // from it and the call's result is ignored.
            ShowDialogWindowCore(grid, null, MessageBoxButton.OK, false, new Size(450, 250), null, false, null);
        }

        private static void ApplyUnitSystem()
        {
            UnitSystemManager.SetUnitSystem(Settings.Default.UnitSystem);
            // Refresh follows SetUnitSystem so that the newly chosen system is applied.
            UnitSystemManager.Refresh();
        }

        private CultureInfo GetUiCulture()
        {
            try
            {
                UICultures culture = _applicationSettings.UICulture;
                // The enum value's name is used as a culture name, for example a member named
                // de-DE style would need to be a valid culture identifier.
                return new CultureInfo(culture.ToString());
            }
            catch
            {
                // Any failure, such as a name that is not a known culture, falls back to the
                // calling thread's UI culture instead of ending the report call.
                return Thread.CurrentThread.CurrentUICulture;
            }
        }

        private object ShowDialogWindowCore(object view, object data, MessageBoxButton? buttons = null, bool isResizable = false, Size? size = null, Size? minSize = null, bool useScrollViewer = false, object menuBar = null)
        {
            object content = view;
            // The scroll viewer is wrapped around the view for display only; the view model is
            // still read from the unwrapped view further down.
            if (useScrollViewer)
            {
                ScrollViewer scrollViewer = new ScrollViewer();
                scrollViewer.Content = content;
                content = scrollViewer;
            }
            // The first constructor argument is true exactly when no size is given, which ties it
            // to whether explicit Width and Height are set below.
            DialogWindow dialogWindow = new DialogWindow(!size.HasValue, isResizable);
            dialogWindow.Content = content;
            dialogWindow.Owner = _mainWindow;
            dialogWindow.Buttons = buttons;
            dialogWindow.MenuBar = menuBar;
            if (size.HasValue)
            {
                dialogWindow.Width = size.Value.Width;
                dialogWindow.Height = size.Value.Height;
            }
            // Minimum size is applied on its own, so a caller may give a minimum without a
            // starting size.
            if (minSize.HasValue)
            {
                dialogWindow.MinWidth = minSize.Value.Width;
                dialogWindow.MinHeight = minSize.Value.Height;
            }
            IDialogWindowViewModel viewModel = null;
            // Only a FrameworkElement view can carry a DataContext; other content is shown without
            // a view model.
            FrameworkElement frameworkElement = view as FrameworkElement;
            if (frameworkElement != null)
            {
                viewModel = frameworkElement.DataContext as IDialogWindowViewModel;
            }
            if (viewModel != null)
            {
                // Initialize must run before ShowDialog so that the view model holds the caller's
                // data and the title is read afterwards, while the window is still unshown.
                viewModel.Initialize(data);
                dialogWindow.Title = viewModel.Title;
            }
            bool? result = dialogWindow.ShowDialog();
            // The three possible ends give: OK with a view model returns its Result; OK without
            // one returns null; cancel or close returns null.
            if (result == true)
            {
                if (viewModel == null)
                {
                    return null;
                }
                return viewModel.Result;
            }
            return null;
        }
    }
}
