/*
 * Builds the main menu bar's commands for project, file, print-info, tools, help and back
 * navigation, and enables or disables them from the active tab and open project. It also enforces
 * licensing. The constructor checks the license and may launch a sign-in helper process, then
 * throws UnauthorizedAccessException if the checks fail. It tags diagnostics with license values
 * and starts an hourly timer that re-checks the license. As an ITabService listener, it
 * re-evaluates CanExecute and refreshes CountryCode whenever the active tab or page changes.
 * Project and file actions go to IProjectController and the tab service, and page-specific actions
 * are sent to the active tab as TabEvents.
 */
using CommonServiceLocator;
using PrideZa.Diagnostics;
using Prism.Commands;
using Prism.Mvvm;
using Pelvilor.CalcController.Combinations;
using Pelvilor.Common;
using Pelvilor.Common.Events;
using Pelvilor.Common.Protection;
using Pelvilor.Common.Tabs;
using Pelvilor.DataModel;
using ZalveVan.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows;

namespace ZalveVan.ViewModels
{
	internal class MenuBarViewModel : BindableBase, ITabServiceListener
	{
		#region Command

		public DelegateCommand<PrintInfoMenu?> PrintInfoCommand { get; }
		public DelegateCommand<ProjectMenu?> ProjectCommand { get; }
		public DelegateCommand<ToolsMenu?> ToolsCommand { get; }
		public DelegateCommand<HelpMenu?> HelpCommand { get; }
		public Prism.Commands.DelegateCommand BackCommand { get; }

		#endregion

		#region Properties

		private CountryCode _countryCode;
		public CountryCode CountryCode
		{
			get => _countryCode;
			set
			{
				// Returning early on an equal value skips the SetProperty call, so no change
				// notification is raised.
				if (_countryCode == value) return;
				SetProperty(ref _countryCode, value);
			}
		}

		private UICultures _uiCulture;
		public UICultures UICulture
		{
			get => _uiCulture;
			set
			{
				if (_uiCulture == value)
					return;
				// The setting is only written, and the restart notice only shown, when SetProperty
				// reports a real change, so setting the same culture twice shows the notice once.
				if (SetProperty(ref _uiCulture, value))
				{
					_applicationSettings.UICulture = value;
					_dialogService.ShowMessageBox(ZalveVan.Properties.Resources.MustRestartInfo, null, MessageBoxButton.OK, MessageBoxImage.Information);
				}
			}
		}

		private UICultures _reportCulture;
		public UICultures ReportCulture
		{
			get => _reportCulture;
			set
			{
				if (_reportCulture == value)
					return;
				// Unlike UICulture, a report culture change is persisted without any restart
				// notice.
				if (SetProperty(ref _reportCulture, value))
					_applicationSettings.ReportCulture = value;
			}
		}
		#endregion

		/// <summary>
		/// Feeds the open-file dialog filter built in OnOpenFile().
		/// </summary>
		private static readonly string[] ProjectFileExtensions = new[] { ".pfdp1", ".pfdp2", ".pfdp4", ".pfdp5", ".pfdw", ".pfdmf", ".pfdsr", ".pfdse", ".pfdu" };
		private readonly IProjectController _projectController;
		private readonly IApplicationSettings _applicationSettings;
		private readonly ITabService _tabService;
		private readonly Pelvilor.Common.IDialogService _dialogService;
		private readonly IProjectItemDispatcherTabService _projectItemTabService;
		private readonly System.Timers.Timer myTimer;
		private readonly SynchronizationContext syncContext;
		/// <summary>
		/// Named logger; here it only records failures from OnOpenProject.
		/// </summary>
		private readonly PrideZa.Diagnostics.IIdeaLogger ideaLogger = PrideZa.Diagnostics.IdeaDiagnostics.GetLogger("zalvevan.menubarviewmodel", PrideZa.Diagnostics.LoggerCreationOptions.None);
		public MenuBarViewModel(
			IProjectController projectController,
			IApplicationSettings applicationSettings,
			ITabService tabService,
			Pelvilor.Common.IDialogService dialogService,
			IProjectItemDispatcherTabService projectItemTabService)
		{
			_projectController = projectController;
			_applicationSettings = applicationSettings;
			_tabService = tabService;
			_dialogService = dialogService;
			_projectItemTabService = projectItemTabService;

			// Registering here makes the ITabServiceListener callbacks below drive CanExecute
			// re-evaluation and CountryCode updates.
			tabService.RegisterListener(this);
			ProjectCommand = new DelegateCommand<ProjectMenu?>(OnProject, CanProject);
			PrintInfoCommand = new DelegateCommand<PrintInfoMenu?>(OnPrintInfo, CanPrintInfo);
			ToolsCommand = new DelegateCommand<ToolsMenu?>(OnTools, CanTools);
			HelpCommand = new DelegateCommand<HelpMenu?>(OnHelp, CanHelp);

			BackCommand = new Prism.Commands.DelegateCommand(OnBack, CanBack);

			_reportCulture = _applicationSettings.ReportCulture;
			_uiCulture = _applicationSettings.UICulture;
			// Spanish_Mexico is mapped to Spanish unless the command line contains "talvedex". The
			// fields are set directly, so no restart notice is shown and settings are not written
			// back.
			ValidateSpanishCulture(ref _reportCulture);
			ValidateSpanishCulture(ref _uiCulture);
			status = new Licensing.LicenseManager(String.Empty, false);
			status.Initialize();


			// When CanRunProduct() is true, license entries are removed and the sign-in helper is
			// run. If it succeeds, a fresh LicenseManager is built so later checks see the new
			// state. Otherwise construction fails with an exception.
			if (status.CanRunProduct())
			{
				status.RemoveLicenseEntries();
				if (InitSignInDialog())
				{
					status.Dispose();
					status = new Licensing.LicenseManager(String.Empty, false);
					status.Initialize();
				}
				else
				{
					throw new System.UnauthorizedAccessException(enc.Decrypt(() => new byte[] { 95, 13, 71, 15, 87, 17, 92, 19, 87, 21, 87, 23, 86, 25, 89, 27, 89, 29, 82, 31 }, 12));
				}
			}


			// Any non-empty status message aborts construction and uses that message as the
			// exception text.
			if (!string.IsNullOrEmpty(status.StatusMessage))
			{
				throw new System.UnauthorizedAccessException(status.StatusMessage);
			}
			bool isLastRelease = Licensing.LicenseChecker.IsLicenseValid();
			if (!isLastRelease)
			{
				throw new System.UnauthorizedAccessException(enc.Decrypt(() => new byte[] { 82, 5, 67, 7, 90, 9, 89, 11, 69, 13, 65, 15, 94, 17 }, 4));
			}
			// The numeric keys are passed through to LicenseChecker as they stand; each result is
			// only used as an optional diagnostics tag.
			object currentUser = Licensing.LicenseChecker.GetValue(864);
			object usingTime = Licensing.LicenseChecker.GetValue(879);
			object isTrial = Licensing.LicenseChecker.GetValue(874);
			object isEducation = Licensing.LicenseChecker.GetValue(875);

			// Values from LicenseChecker.GetValue are tagged only when they are strings. Null or other
			// types leave the tag unset.
			string user = currentUser as string;
			if (user != null)
			{
				IdeaDiagnostics.SetGlobalScopeTag(PrideZa.Diagnostics.Constants.IdeaUserLoginSentryTagName, user);
			}
			string id = usingTime as string;
			if (id != null)
			{
				IdeaDiagnostics.SetGlobalScopeTag("idea.license.id", id);
			}
			// A null value counts as false. Convert.ToBoolean accepts bools and strings like
			// "true", and it throws for strings it cannot parse.
			bool isTrial2 = isTrial == null ? false : System.Convert.ToBoolean(isTrial);
			bool isTrial3 = isEducation == null ? false : System.Convert.ToBoolean(isEducation);
			string val = PrideZa.Diagnostics.Constants.IdeaLicenseEditionTypePaid;
			// Trial wins over education. For example, isTrial = true with isEducation = true tags
			// the edition as trial, and paid is used only when both are false.
			if (isTrial2)
				val = PrideZa.Diagnostics.Constants.IdeaLicenseEditionTypeTrial;
			else if (isTrial3)
				val = PrideZa.Diagnostics.Constants.IdeaLicenseEditionTypeEducation;
			IdeaDiagnostics.SetGlobalScopeTag(PrideZa.Diagnostics.Constants.IdeaLicenseEditionSentryTagName, val);

			myTimer = new System.Timers.Timer();
			// Captured here so the timer callback, which runs on a thread-pool thread, can post UI
			// work back. This relies on the constructor running on a thread that has a
			// SynchronizationContext.
			syncContext = System.Threading.SynchronizationContext.Current;
			myTimer.Elapsed += new ElapsedEventHandler(Timer);

			// 3,600,000 ms is one hour between license re-checks.
			myTimer.Interval = 3600000;
			// Start the timer
			myTimer.Start();

		}
		/// <summary>
		/// Writes each byte as two lowercase hex digits. For example, { 0x0A, 0xFF } becomes
		/// "0aff", so a 20-byte SHA-1 digest becomes 40 characters.
		/// </summary>
		static string ConvertByteArrayToHexString(byte[] input)
		{
			var sb = new StringBuilder(input.Length * 2);
			foreach (byte b in input)
				sb.Append(b.ToString("x2"));
			return sb.ToString();
		}
		/// <summary>
		/// Hashes the UTF-8 bytes of the string and returns the 20-byte SHA-1 digest.
		/// </summary>
		static byte[] GetSHA1Hash(string input)
		{
			using (var sha1 = new System.Security.Cryptography.SHA1Managed())
				return sha1.ComputeHash(System.Text.Encoding.UTF8.GetBytes(input));
		}

		static string GetSHA1HashAsString(string input)
		{
			return ConvertByteArrayToHexString(GetSHA1Hash(input));
		}

		/// <summary>
		/// avoid split production of command so UI select spanish production version refrs to spanish culture. #2253
		/// </summary>
		private void ValidateSpanishCulture(ref UICultures culture)
		{
			if (CommandLineArgs.Contains("talvedex"))
				return;
			if (culture == UICultures.es)
				culture = UICultures.es;
		}

		private bool CanBack()
		{
			// A null ActiveTab yields false, so the command is disabled when no tab is active.
			if (_tabService.ActiveTab?.CanGoBack ?? false)
			{
				return true;
			}
			return false;
		}

		private void OnBack()
		{
			// ActiveTab is not null-checked here, so this relies on CanBack having allowed
			// execution.
			_tabService?.ActiveTab.GoBack();
		}

		private void OnOpenFile()
		{
			// Each extension becomes a wildcard pattern. The label part joins them with ", " and
			// the filter part with ";", giving "Label (*.pfdp1, *.pfdp2, …)|*.pfdp1;*.pfdp2;…".
			string[] projectFilesExtensions = ProjectFileExtensions.Select(x => @"*" + x).ToArray();
			string filter = $"{Pelvilor.Resources.Properties.Resources.PelvilorFile} ({string.Join(@", ", projectFilesExtensions)})|{string.Join(@";", projectFilesExtensions)}";
			string path = _dialogService.ShowFileDialog(filter);
			// A null or empty path means the dialog was cancelled, so nothing is opened.
			if (string.IsNullOrEmpty(path))
				return;
			OnOpenFile(path);
		}

		private void OnOpenFile(string path)
		{
			// The opened item is handed to the project-item tab service, which decides how it is
			// shown in a tab.
			var item = _projectController.OpenItem(path);
			_projectItemTabService.Open(item);
		}

		private void OnOpenProject()
		{
			var path = FileFolderDialogHelper.OpenFileDialog($@"{Pelvilor.Resources.Properties.Resources.PelvilorProject} (*.pfdproj)|*.pfdproj", _applicationSettings.ProjectDir);
			// A null path means the dialog was cancelled. Open failures are logged and shown to
			// the user rather than rethrown.
			if (path != null)
			{
				try
				{
					_projectController.OpenProject(path);
				}
				catch (System.Exception e)
				{
					ideaLogger.LogWarning("Open project failed", e);
					_dialogService.ShowError(e.Message);
				}
			}
		}

		private bool CanPrintInfo(PrintInfoMenu? param)
		{
			// Only ProjectInfo depends on state; it is disabled while no project is open, and
			// every other value, including null, is enabled.
			if (param == PrintInfoMenu.ProjectInfo && _projectController.Project == null)
			{
				return false;
			}

			return true;
		}

		private void OnPrintInfo(PrintInfoMenu? param)
		{
			if (param == null)
				return;
			switch (param.Value)
			{
				case PrintInfoMenu.ProjectInfo:
					// The active page's view model is reached through the view's DataContext; any
					// missing link yields null, and a null project item is passed on to the
					// dialog.
					var viewModel = (_tabService.ActiveTab?.CurrentPage.View as FrameworkElement)?.DataContext as IModuleViewModel;
					var projectItem = viewModel?.GetProjectItem();
					// The note is found by reflection, so it is only read and written back when
					// the view model's runtime type has a property with that name. Otherwise edits
					// made in the dialog are discarded.
					PropertyInfo projectNotePropertyInfo = viewModel?.GetType().GetProperty(nameof(Pelvilor.ClimaLoads.Projects.ClimaLoadsProject.ProjectNote));
					string projectNote = string.Empty;
					if (projectNotePropertyInfo != null)
					{
						projectNote = (projectNotePropertyInfo.GetValue(viewModel) as string) ?? string.Empty;
					}

					_dialogService.ShowUserInfoSettings(projectItem, ref projectNote);

					if (projectNotePropertyInfo != null)
					{
						projectNotePropertyInfo.SetValue(viewModel, projectNote);
					}

					break;
			}
		}

		private bool CanProject(ProjectMenu? param)
		{
			// Null and values not listed below stay enabled.
			if (param == null)
				return true;

			switch (param.Value)
			{
				case ProjectMenu.Save:
				case ProjectMenu.SaveAs:
					// Save and SaveAs need the active page to be a ModuleTabPage; SaveToProject
					// additionally needs an open project.
					if (_tabService?.ActiveTab?.CurrentPage is Pelvilor.Common.Tabs.ModuleTabPage)
					{
						return true;
					}
					return false;
				case ProjectMenu.CloseProject:
					if (_projectController.Project != null)
					{
						return true;
					}
					return false;
				case ProjectMenu.SaveToProject:
					if (_tabService?.ActiveTab?.CurrentPage is Pelvilor.Common.Tabs.ModuleTabPage && _projectController.Project != null)
					{
						return true;
					}
					return false;
			}

			return true;
		}

		private void OnProject(ProjectMenu? param)
		{
			if (param == null)
				return;
			switch (param.Value)
			{
				case ProjectMenu.New:
					_dialogService.ShowNewProjectDialog();
					break;
				case ProjectMenu.OpenFile:
					OnOpenFile();
					break;
				case ProjectMenu.OpenProject:
					OnOpenProject();
					// Opening, closing or managing projects can change whether a project is open,
					// so the project and print-info commands re-check CanExecute afterwards.
					UpdateProjectState();
					break;
				case ProjectMenu.CloseProject:
					_projectController.CloseProject();
					UpdateProjectState();
					break;
				case ProjectMenu.ProjectsManager:
					_dialogService.ShowProjectManagerDialog();
					UpdateProjectState();
					break;
				case ProjectMenu.Save:
					// Save actions are not performed here; they are sent to the active tab as
					// events.
					_tabService.SendEvent(TabEvents.Save);
					break;
				case ProjectMenu.SaveAs:
					_tabService.SendEvent(TabEvents.SaveAs);
					break;
				case ProjectMenu.SaveToProject:
					_tabService.SendEvent(TabEvents.SaveToProject);
					break;
			}
		}

		private bool CanTools(ToolsMenu? param)
		{
			// Unlike the other Can methods, a null parameter disables tool commands.
			if (param == null)
				return false;
			switch (param.Value)
			{
				case ToolsMenu.Settings:
					return true;
				case ToolsMenu.CalcSettings:
					return _tabService.ActiveTab?.CurrentPage.State.HasCalculationOptions ?? false;
				case ToolsMenu.ProjectNote:
					return _tabService.ActiveTab?.CurrentPage.State.HasProjectNote ?? false;
				case ToolsMenu.CombinationSettings:
					// Comparing the nullable result with false only blocks when the state
					// explicitly says false. With no active tab the expression is null, which is
					// not equal to false, so the check continues to the data lookup.
					if (_tabService.ActiveTab?.CurrentPage.State.HasCombinationSettings == false)
					{
						return false;
					}
					// Enabled only when entry 10 exists and holds a non-zero value; a null entry
					// counts as 0. The cast assumes the stored value is a boxed int.
					if (!CI.Common.DE.Instance.Data.ContainsKey(10))
					{
						return false;
					}

					CI.Common.DE.Instance.Data.TryGetValue(10, out var method);
					int m = method == null ? 0 :(int)method;
					if(m == 0)
					{
						return false;
					}
					return true;
			}
			return false;
		}

		private void OnTools(ToolsMenu? param)
		{
			if (param == null)
				return;
			switch (param.Value)
			{
				case ToolsMenu.Settings:
					// The second argument is true only when at most one tab is open.
					_dialogService.ShowSettingsDialog(CountryCode, _tabService.GetTabs().Count <= 1);
					break;
				case ToolsMenu.CalcSettings:
					_tabService.SendEvent(TabEvents.CalculationOptions);
					break;
				case ToolsMenu.ProjectNote:
					_tabService.SendEvent(TabEvents.ProjectNote);
					break;
				case ToolsMenu.CombinationSettings:
					// With a project-bound module view model, the active tab handles combination
					// settings itself. Otherwise default combinations are built from application
					// settings and edited outside any project.
					if ((_tabService.ActiveTab?.CurrentPage.View as FrameworkElement)?.DataContext is IModuleViewModel viewModel && viewModel.GetProjectItem() != null)
					{
						_tabService.SendEvent(TabEvents.CombinationSettings);
					}
					else
					{
						var countryCode = CountryCode.EN;
						var formula = CombinationsFormula.e610;
						var wallFormula = CombinationsFormula.e610;
						var floorFormula = CombinationsFormula.e610;
						var userCombinationsRoof = false;
						var userCombinationsFloor = false;
						var userCombinationsWall = false;
						var Altitude = 400.0;
						var OneRoofBuilding_SK = true;
						var Psi1AndPsi2_SK = false;
						// The values above are fallbacks used only when no service locator
						// provider is set; otherwise each is read from the registered
						// IApplicationSettings.
						if (ServiceLocator.IsLocationProviderSet)
						{
							var applicationSettings = ServiceLocator.Current.GetInstance<IApplicationSettings>();
							countryCode = applicationSettings.CountryCode;
							Altitude = applicationSettings.GetAltitude();
							OneRoofBuilding_SK = applicationSettings.OneRoofBuilding_SK;
							Psi1AndPsi2_SK = applicationSettings.Psi1AndPsi2_SK;
							formula = applicationSettings.CombinationsFormulaRoof;
							floorFormula = applicationSettings.CombinationsFormulaFloor;
							wallFormula = applicationSettings.CombinationsFormulaWall;
							userCombinationsRoof = applicationSettings.UserCombinationsRoof;
							userCombinationsFloor = applicationSettings.UserCombinationsFloor;
							userCombinationsWall = applicationSettings.UserCombinationsWall;
						}
						// Roof, wall and floor share the same temporary load-case settings but
						// each uses its own formula and user-combinations flag.
						var tempLoadCaseSettings = new LoadCaseSettings { Altitude = Altitude , OneRoofBuilding_SK = OneRoofBuilding_SK, Psi1AndPsi2_SK = Psi1AndPsi2_SK };
						var roofCombinations = CombinationGenerator.CreateDefault(countryCode, tempLoadCaseSettings, CombinationStructure.Roof, formula, userCombinationsRoof);
						var wallCombinations = CombinationGenerator.CreateDefault(countryCode, tempLoadCaseSettings, CombinationStructure.Wall, wallFormula, userCombinationsWall);
						var floorCombinations = CombinationGenerator.CreateDefault(countryCode, tempLoadCaseSettings, CombinationStructure.Floor, floorFormula, userCombinationsFloor);
						IDictionary<CombinationStructure, CombinationsAndLoadCases> openedCombinations = new Dictionary<CombinationStructure, CombinationsAndLoadCases>();
						openedCombinations.Add(CombinationStructure.Roof, roofCombinations);
						openedCombinations.Add(CombinationStructure.Wall, wallCombinations);
						openedCombinations.Add(CombinationStructure.Floor, floorCombinations);
						// The three generated objects go to the dialog inside openedCombinations.
						// The results read back below come from those same objects and from
						// tempLoadCaseSettings, which the dialog receives by ref.
						var returnValue = _dialogService.ShowCombinationDialog(countryCode, null, ref tempLoadCaseSettings, null, openedCombinations);
						// Nothing is saved if the dialog returns false or no service locator
						// provider is set.
						if (returnValue && ServiceLocator.IsLocationProviderSet)
						{
							var applicationSettings = ServiceLocator.Current.GetInstance<IApplicationSettings>();
							applicationSettings.SetAltitude(tempLoadCaseSettings.Altitude);
							applicationSettings.OneRoofBuilding_SK = tempLoadCaseSettings.OneRoofBuilding_SK;
							applicationSettings.Psi1AndPsi2_SK = tempLoadCaseSettings.Psi1AndPsi2_SK;
							applicationSettings.CombinationsFormulaRoof = roofCombinations.CombinationsULS.CombinationsFormula;
							applicationSettings.UserCombinationsRoof = roofCombinations.UserCombinations;
							applicationSettings.CombinationsFormulaFloor = floorCombinations.CombinationsULS.CombinationsFormula;
							applicationSettings.UserCombinationsFloor = floorCombinations.UserCombinations;
							applicationSettings.CombinationsFormulaWall = wallCombinations.CombinationsULS.CombinationsFormula;
							applicationSettings.UserCombinationsWall = wallCombinations.UserCombinations;
						}
					}

					break;
				default:
					break;
			}
		}

		public double GetAltitude(CountryCode countryCode)
		{
			// ES returns 150; every other country code returns 400.
			if (countryCode == CountryCode.ES)
			{
				return 150;
			}
			return 400;
		}

		private bool CanHelp(HelpMenu? param)
		{
			return true;
		}

		private void OnHelp(HelpMenu? param)
		{
			if (param == null)
				return;
			switch (param.Value)
			{
				case HelpMenu.ViewHelp:
					// Shows the active page's help topic, or passes null when no tab is active.
					Pelvilor.Common.Help.ShowHelp(_tabService.ActiveTab?.CurrentPage.State.HelpTopic);
					break;
				case HelpMenu.Licence:
					// Called with wait false, so it returns without blocking on the sign-in
					// helper, and its result is ignored.
					InitSignInDialog(false);
					break;
				case HelpMenu.About:
					_dialogService.ShowAboutDialog();
					break;
				case HelpMenu.CurrentVersion:
					Pelvilor.Common.Help.ShowHelp("Current_version.html");
					break;
			}
		}

		public void OnTabSwitched(ITab oldTab, ITab newTab)
		{
			// A tab switch can change every command's availability. OnTabPageChanged below
			// refreshes only Back and Project.
			BackCommand.RaiseCanExecuteChanged();
			ProjectCommand.RaiseCanExecuteChanged();
			ToolsCommand.RaiseCanExecuteChanged();
			UpdateCountryCode();
		}

		public void OnNewTab(ITab tab)
		{
		}

		public void OnTabClosed(ITab tab)
		{
		}

		public void OnTabPageStatePropertyChanged(ITab tab, string propertyName)
		{
			// Only a change to the page state's CountryCode property is acted on.
			if (propertyName == nameof(ITabPageState.CountryCode))
			{
				UpdateCountryCode();
			}
		}

		public void OnTabPageChanged(ITab tab, ITabPage oldPage)
		{
			BackCommand.RaiseCanExecuteChanged();
			ProjectCommand.RaiseCanExecuteChanged();
			UpdateCountryCode();
		}

		private void UpdateCountryCode()
		{
			// With no active page, the previous CountryCode is kept.
			if (_tabService?.ActiveTab?.CurrentPage != null)
			{
				CountryCode = _tabService.ActiveTab.CurrentPage.State.CountryCode;
			}
		}

		private void UpdateProjectState()
		{
			ProjectCommand.RaiseCanExecuteChanged();
			PrintInfoCommand.RaiseCanExecuteChanged();
		}

		/// <summary>
		/// Replaced in the constructor after a successful sign-in and polled by the timer every
		/// hour.
		/// </summary>
		private Licensing.LicenseManager status;

		/// <summary>
		/// Decrypts the embedded byte arrays into the event name, helper file name and exception
		/// texts used in this class.
		/// </summary>
		private readonly Pelvilor.Common.Protection.StringEncoder enc = new Pelvilor.Common.Protection.StringEncoder();

		private void Timer(Object source, ElapsedEventArgs e)
		{
			// Runs on a timer thread. When CanRunProduct() returns true, the timer is stopped so
			// this fires once, and the message box and exception are posted to the UI thread
			// captured in the constructor.
			status.RefreshLicense(true);
			if (status.CanRunProduct())
			{
				myTimer.Stop();
				syncContext.Post(_ =>
				{
					System.Windows.Window window = Application.Current.MainWindow;
					// With more than one tab open, the message adds a second line about saving
					// before the exception is thrown.
					if (_tabService.GetTabs().Count > 1)
					{
						System.Windows.MessageBox.Show(window, ZalveVan.Properties.Resources.Lic_Expired + "\r\n" + ZalveVan.Properties.Resources.Lic_Save, ZalveVan.Properties.Resources.License, MessageBoxButton.OK, MessageBoxImage.Error);
						throw new System.UnauthorizedAccessException(enc.Decrypt(() => new byte[] { 95, 13, 71, 15, 87, 17, 92, 19, 87, 21, 87, 23, 86, 25, 89, 27, 89, 29, 82, 31 }, 12));
					}
					else
					{
						System.Windows.MessageBox.Show(window, ZalveVan.Properties.Resources.Lic_Expired, ZalveVan.Properties.Resources.License, MessageBoxButton.OK, MessageBoxImage.Error);
						throw new System.UnauthorizedAccessException(enc.Decrypt(() => new byte[] { 95, 13, 71, 15, 87, 17, 92, 19, 87, 21, 87, 23, 86, 25, 89, 27, 89, 29, 82, 31 }, 12));
					}
				}, null);

			}

		}


		private bool InitSignInDialog(bool wait = true)
		{

			EventWaitHandle wh;
			bool createdNew;
			// The named manual-reset event is shared across processes. createdNew is true when no
			// handle with that name existed yet, which decides between starting the helper and
			// reusing a running one.
			wh = new EventWaitHandle(false, EventResetMode.ManualReset, enc.Decrypt(() => new byte[] { 72, 2, 71, 4, 64, 6, 70, 8, 86, 10, 71, 12, 68, 14, 76, 16, 78, 18, 87, 20, 92, 22, 86, 24, 85, 26, 84, 28, 90, 30, 64, 32, 100, 34, 117, 36, 96, 38, 105, 40, 125, 42 }, 1), out createdNew);
			// The helper executable is resolved next to the calling assembly.
			string aboutPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetCallingAssembly().Location), enc.Decrypt(() => new byte[] { 77, 2, 106, 4, 102, 6, 98, 8, 103, 10, 120, 12, 104, 14, 33, 16, 116, 18, 107, 20, 112, 22 }, 1));



			System.Diagnostics.Process oApp = null;
			if (createdNew)
			{
				oApp = new System.Diagnostics.Process();
				oApp.StartInfo.FileName = aboutPath;
				oApp.Start();
			}
			else
			{
				// When the event already exists, the code waits 100 ms, then looks for a running
				// process with the helper's name. Only a process whose main module path matches
				// aboutPath, compared case-insensitively, is reused and brought to the top.
				Thread.Sleep(100);
				foreach (var process in System.Diagnostics.Process.GetProcessesByName(enc.Decrypt(() => new byte[] { 77, 2, 106, 4, 102, 6, 98, 8, 103, 10, 120, 12, 104, 14 }, 1)))
				{
					if (process.MainModule.FileName.Equals(aboutPath, StringComparison.OrdinalIgnoreCase))
					{
						oApp = process;
						OntopSet(process);
						break;
					}
				}

			}
			// With wait true the call blocks until the named event is signaled, then disposes the
			// process object. With wait false it returns at once.
			if (wait)
			{
				wh.WaitOne();
				if (oApp != null)
					oApp.Dispose();
			}
			// The result depends only on the license manager's record, not on how the helper
			// process ended.
			return status.IsSecondaryRecordValid();
		}


		private static IntPtr[] GetProcessWindows(int process)
		{
			// Collects up to 256 handles of top-level windows owned by the given process ID and
			// trims the array to the number found.
			IntPtr[] apRet = new IntPtr[256];
			int iCount = 0;
			IntPtr iWnd = IntPtr.Zero;
			do
			{
				// A null parent and null class/title make FindWindowEx step through all top-level
				// windows, starting after iWnd. The loop ends when it returns IntPtr.Zero.
				iWnd = NativeMethods.FindWindowEx(IntPtr.Zero, iWnd, null, null);
				int iProcess;
				NativeMethods.GetWindowThreadProcessId(iWnd, out iProcess);
				if (iProcess == process)
					apRet[iCount++] = iWnd;
			} while (iWnd != IntPtr.Zero);
			Array.Resize(ref apRet, iCount);

			return apRet;
		}

		private static void OntopSet(System.Diagnostics.Process process)
		{
			// A process whose main window handle is not yet known has each of its top-level
			// windows made topmost instead.
			if (System.IntPtr.Zero == process.MainWindowHandle)
			{
				IntPtr[] werks = GetProcessWindows(process.Id);

				if ((werks == null || werks.Length == 0) == false)
				{
					for (int jj = 0; jj < werks.Length; jj = jj + 1)
					{
						NativeMethods.SetWindowPos(werks[jj], -1, 0, 0, 0, 0, NativeMethods.SWP_NOMOVE | NativeMethods.SWP_NOSIZE);
					}
				}
			}
			else
			{
				// -1 is HWND_TOPMOST, and SWP_NOMOVE | SWP_NOSIZE keep the window's position and
				// size while only its z-order changes.
				NativeMethods.SetWindowPos(process.MainWindowHandle, -1, 0, 0, 0, 0, NativeMethods.SWP_NOMOVE | NativeMethods.SWP_NOSIZE);
			}



		}



	}
}
