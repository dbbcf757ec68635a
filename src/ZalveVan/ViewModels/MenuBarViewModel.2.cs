/*
 * Exposes the menu bar commands for project, profile, tools and help actions, and routes each
 * choice to the dialog service, the project controller or a tab event. It keeps command enablement
 * and the country code in step with the active tab by listening to the tab service. Construction
 * is allowed only after a license sequence passes; that sequence may open a separate license
 * manager process and tags Sentry with license details. The `_client` license manager is shared by
 * the constructor, an hourly timer that rechecks the license, and the license window method.
 */
using PrideZa.Diagnostics;
using Licensing;
using Prism.Commands;
using Prism.Mvvm;
using Pelvilor.Common;
using Pelvilor.Common.Events;
using Pelvilor.Common.Tabs;
using Pelvilor.DataModel;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows;
using Application = System.Windows.Application;
using Constants = Pelvilor.Common.Constants;

namespace ZalveVan.ViewModels;

internal sealed partial class MenuBarViewModel : BindableBase, ITabServiceListener
{
	/// <summary>
	/// `OnDefaultView` turns each entry into a file pattern, so "SGP" becomes "*.SGP" in the
	/// open-file filter.
	/// </summary>
	private static readonly string[] AvailableEditors = ["SGP", "EDITOR2", "EDITOR3", "EDITOR4", "EDITOR5", "EDITOR6", "EDITOR7", "EDITOR8"];

	private readonly IProjectController _projectController;
	private readonly IApplicationSettings _applicationSettings;
	private readonly ITabService _tabService;
	private readonly IDialogService _dialogService;
	private readonly IProjectItemDispatcherTabService _projectItemDispatcherTabService;
	private readonly System.Timers.Timer _timer;
	/// <summary>
	/// Created in the constructor and replaced there after a successful license window; the timer
	/// handler and `OnOpenLicenceWindow` read it later.
	/// </summary>
	private readonly LicenseManager _client;
	private readonly IIdeaLogger _logger = IdeaDiagnostics.GetLogger("ZalveVan.MenuBarViewModel", default(LoggerCreationOptions));

	/// <summary>
	/// Mirrors the active tab page's `ItemCountryCode` through `RefreshCountryCode`, and is passed
	/// to the settings dialog.
	/// </summary>
	private CountryCode _countryCode;
	private UICultures _uiCulture;
	private UICultures _reportCulture;

	public DelegateCommand<ProfileSource?> PrintInfoCommand { get; }

	public DelegateCommand<FileCommand?> ProjectCommand { get; }

	public DelegateCommand<SettingsKind?> ToolsCommand { get; }

	public DelegateCommand<HelpMenuItem?> HelpCommand { get; }
	public DelegateCommand BackCommand { get; }

	public CountryCode CountryCode
	{
		get => _countryCode;
		set
		{
			if (_countryCode == value)
			{
				return;
			}

			// Only raises change notification; unlike the culture properties, nothing is written
			// back to settings.
			SetProperty(ref _countryCode, value);
		}
	}

	public UICultures UICulture
	{
		get => _uiCulture;
		set
		{
			if (_uiCulture == value)
			{
				return;
			}

			// Settings are saved and the restart notice is shown only when the value really
			// changed.
			if (SetProperty(ref _uiCulture, value))
			{
				_applicationSettings.UICulture = value;
				_dialogService.ShowMessageBox(Properties.Resources.RestartApplicationMessage, null, MessageBoxButton.OK, MessageBoxImage.Asterisk);
			}
		}
	}

	public UICultures ReportCulture
	{
		get => _reportCulture;
		set
		{
			if (_reportCulture == value)
			{
				return;
			}

			// Saved to settings with no notice, unlike `UICulture`.
			if (SetProperty(ref _reportCulture, value))
			{
				_applicationSettings.ReportCulture = value;
			}
		}
	}

	/// <summary>
	/// Wires the commands, loads the cultures and then runs the license sequence, which throws
	/// `UnauthorizedAccessException` on cancel, on a status message or when `LicenseChecker`
	/// reports no valid license. After that it sets the Sentry tags and starts the hourly recheck
	/// timer.
	/// </summary>
	public MenuBarViewModel(
			IProjectController projectController,
			IApplicationSettings applicationSettings,
			ITabService tabService,
			IDialogService dialogService,
			IProjectItemDispatcherTabService projectItemDispatcherTabService
		)
	{
		_projectController = projectController;
		_applicationSettings = applicationSettings;
		_tabService = tabService;
		_dialogService = dialogService;
		_projectItemDispatcherTabService = projectItemDispatcherTabService;

		// Registers this instance so the tab service calls the `ITabServiceListener` methods
		// below.
		_tabService.AddListener(this);

		ProjectCommand = new DelegateCommand<FileCommand?>(OnProjectCommand, CanExecuteProjectCommand);
		PrintInfoCommand = new DelegateCommand<ProfileSource?>(MenuBarCommandExecuted, CanExecuteMenuBarCommand);
		ToolsCommand = new DelegateCommand<SettingsKind?>(OnToolsSettings, CanToolsCommand);
		HelpCommand = new DelegateCommand<HelpMenuItem?>(HelpMenuBarExecuted, CanExecuteHelpCommand);
		BackCommand = new DelegateCommand(OnBackView, CanEdit);

		// The fields are set directly so the setters' side effects do not run at startup: saving
		// back to settings and the restart message box.
		_reportCulture = _applicationSettings.ReportCulture;
		_uiCulture = _applicationSettings.UICulture;

		_client = new LicenseManager(string.Empty, false);
		_client.GetContentsFromWSO();
		// When `CanRunProduct` returns true, entries are removed and the license window opens in
		// blocking mode. On success the state is saved and a fresh manager reloads it; otherwise
		// construction fails with `USER_CANCELED`.
		if (_client.CanRunProduct())
		{
			_client.RemoveLicenseEntries();
			if (OnOpenLicenceWindow(true))
			{
				_client.SaveFileWSO();
				_client = new LicenseManager(string.Empty, false);
				_client.GetContentsFromWSO();
			}
			else
			{
				throw new UnauthorizedAccessException(Language.Resources.USER_CANCELED);
			}
		}

		// Any non-empty status message aborts construction with that text.
		if (!string.IsNullOrEmpty(_client.StatusMessage))
		{
			throw new UnauthorizedAccessException(_client.StatusMessage);
		}

		if (!LicenseChecker.IsLicenseValid())
		{
			throw new UnauthorizedAccessException(Language.Resources.NO_LICENCE);
		}

		// Each value may be null; the `as string` casts below turn non-string values into null, so
		// those tags are skipped.
		object userLoginValue = LicenseChecker.GetValue(864);
		object countryCodeValue = LicenseChecker.GetValue(879);
		object trialLicenseValue = LicenseChecker.GetValue(874);
		object educationLicenseValue = LicenseChecker.GetValue(875);

		string userLogin = userLoginValue as string;
		if (userLogin != null)
		{
			Sentry.SetTag(PrideZa.Diagnostics.Constants.IdeaUserLoginSentryTagName, userLogin);
			// The login is tagged both as plain text and as its hex SHA-1 digest.
			Sentry.SetTag(PrideZa.Diagnostics.Constants.IdeaUserLoginSentryTagSha1Name, ComputeSha1(userLogin));
		}

		string countryCode = countryCodeValue as string;
		if (countryCode != null)
		{
			Sentry.SetTag(PrideZa.Diagnostics.Constants.IdeaLicenseCountrySentryTagName, countryCode);
		}

		// A null value counts as false, and a non-null value goes through `Convert.ToBoolean`.
		bool educationLicense = educationLicenseValue != null && Convert.ToBoolean(educationLicenseValue);
		bool trialLicense = trialLicenseValue != null && Convert.ToBoolean(trialLicenseValue);

		// Trial wins over education, which wins over the default paid type; with both flags true,
		// the tag is trial.
		string sentryLicenseType = PrideZa.Diagnostics.Constants.IdeaLicenseEditionTypePaid;
		if (trialLicense)
		{
			sentryLicenseType = PrideZa.Diagnostics.Constants.IdeaLicenseEditionTypeTrial;
		}
		else if (educationLicense)
		{
			sentryLicenseType = PrideZa.Diagnostics.Constants.IdeaLicenseEditionTypeEducation;
		}

		Sentry.SetTag(PrideZa.Diagnostics.Constants.IdeaLicenseEditionSentryTagName, sentryLicenseType);

		// 1000 × 60 × 60 = 3,600,000 ms, so the handler runs once an hour until stopped.
		_timer = new System.Timers.Timer(1000 * 60 * 60);

		// `Elapsed` fires on a pool thread, so the constructing thread's context is captured to
		// run the window and message box work back on it.
		SynchronizationContext syncContext = SynchronizationContext.Current;
		_timer.Elapsed += (object source, ElapsedEventArgs e) =>
		{
			_client.RefreshLicense(true);

			if (_client.CanRunProduct())
			{
				// Stopping first prevents further ticks while the message is pending.
				_timer.Stop();

				syncContext.Post(_ =>
				{
					Window mainWindow = Application.Current.MainWindow;
					// With more than one tab open, the message adds the ask-action line. Both
					// branches then throw `LICENSE_EXPIRATION` on the captured context's thread.
					if (tabService.Tabs.Count > 1)
					{
						mainWindow.ShowMessageBox(Language.Resources.LICENSE_EXPIRED_FROM_INTERNET + Environment.NewLine + Language.Resources.LICENSE_EXPIRED_ASK_ACTION, Language.Resources.ERROR, MessageBoxButton.OK, MessageBoxImage.Error);
						throw new UnauthorizedAccessException(Language.Resources.LICENSE_EXPIRATION);
					}
					else
					{
						mainWindow.ShowMessageBox(Language.Resources.LICENSE_EXPIRED_FROM_INTERNET, Language.Resources.ERROR, MessageBoxButton.OK, MessageBoxImage.Error);
						throw new UnauthorizedAccessException(Language.Resources.LICENSE_EXPIRATION);
					}
				}, null);
			}
		};

		_timer.Start();
	}

	/// <summary>
	/// Writes two lowercase hex digits per byte, so {0x0A, 0xFF} gives "0aff"; the builder is sized
	/// to exactly twice the byte count.
	/// </summary>
	private static string Bytes2Hex(byte[] bytes)
	{
		var result = new StringBuilder(bytes.Length * 2);

		foreach (var b in bytes)
		{
			result.Append(b.ToString("x2"));
		}

		return result.ToString();
	}

	private static byte[] ComputeHashSha1(string input)
	{
		using var sha1 = new SHA1Managed();
		// Hashes the UTF-16LE bytes of the text (`Encoding.Unicode`), so the digest differs from a
		// UTF-8 hash of the same login; the 20-byte result becomes 40 hex characters.
		return sha1.ComputeHash(Encoding.Unicode.GetBytes(input));
	}

	private static string ComputeSha1(string input)
	{
		return Bytes2Hex(ComputeHashSha1(input));
	}

	/// <summary>
	/// Enables `BackCommand` only when an active tab exists and reports `CanReset`.
	/// </summary>
	private bool CanEdit()
	{
		ITab? tab = _tabService.ActiveTab;
		return tab is not null && tab.CanReset;
	}

	private void OnBackView()
	{
		ITabService? tabService = _tabService;

		if (tabService is null)
		{
			return;
		}

		// The result of `Reset` is discarded.
		_ = tabService.ActiveTab.Reset();
	}

	private void OnDefaultView()
	{
		var availableEditorsShortcuts = AvailableEditors.Select(editor => "*." + editor).ToArray();
		// With "SGP" and "EDITOR2" this would give "<OpenFile> (*.SGP,
		// *.EDITOR2)|*.SGP;*.EDITOR2": a description, then "|", then the patterns joined by ";".
		var filter = string.Concat(Properties.Resources.OpenFile, " (", string.Join(", ", availableEditorsShortcuts), ")|", string.Join(";", availableEditorsShortcuts));

		var fileName = _dialogService.BrowseFilePath(filter, null);
		// A null or empty path, as when the dialog is cancelled, opens nothing.
		if (!string.IsNullOrEmpty(fileName))
		{
			OpenFile(fileName);
		}
	}

	private void OpenFile(string fileName)
	{
		// Whatever the controller returns, null included, is passed on for display.
		IProjectItem? projectItem = _projectController.GetProjectItem(fileName);

		_projectItemDispatcherTabService.ShowProjectItem(projectItem);
	}

	private void OnOpenProject()
	{
		// A null path means nothing was chosen, and the project stays as it is.
		string? projectPath = StaticMethods.BrowseFolder($"{Language.Resources.OPEN_PROJECT}{Constants.ProjectExtensionDot}", _applicationSettings.WorkingDirectory);

		if (projectPath is not null)
		{
			try
			{
				_projectController.OpenProject(projectPath);
			}
			catch (Exception ex)
			{
				// Failures are logged and shown to the user but not rethrown, so the menu command
				// completes.
				_logger.Error("OnOpenProject", ex);
				_dialogService.ShowErrorMessage(ex.Message, null);
			}
		}
	}

	/// <summary>
	/// Only `ProjectInfo` depends on an open project; every other value, null included, is enabled.
	/// </summary>
	private bool CanExecuteMenuBarCommand(ProfileSource? menuBarItem)
	{
		if (menuBarItem == ProfileSource.ProjectInfo && _projectController.Project is null)
		{
			return false;
		}

		return true;
	}

	private void MenuBarCommandExecuted(ProfileSource? menuBarItem)
	{
		if (menuBarItem.HasValue)
		{
			switch (menuBarItem.Value)
			{
				case ProfileSource.User:
					{
						// `projectItem` ends up null when there is no active tab or page, or the
						// view is not a `FrameworkElement`, or its `DataContext` is not an
						// `IModuleViewModel`. The dialog is still shown in those cases.
						FrameworkElement? view = _tabService.ActiveTab?.ActiveTabPage?.View as FrameworkElement;
						IProjectItem? projectItem = (view?.DataContext as IModuleViewModel)?.CurrentProjectItem;

						_dialogService.ShowUserDialog(projectItem);

						break;
					}

				case ProfileSource.ProjectInfo:
					_projectController.EditProjectSettings();
					break;
			}
		}
	}

	/// <summary>
	/// Null or unlisted values do nothing. Cases that can change the open project call
	/// `PrintInfoNew` afterward so dependent commands requery.
	/// </summary>
	private void OnProjectCommand(FileCommand? fileCommand)
	{
		if (fileCommand.HasValue)
		{
			switch (fileCommand.Value)
			{
				case FileCommand.New:
					_dialogService.ShowNewFileDialog();
					break;

				case FileCommand.OpenFile:
					OnDefaultView();
					break;

				case FileCommand.OpenProject:
					OnOpenProject();
					PrintInfoNew();
					break;

				case FileCommand.CloseProject:
					_projectController.CloseProject();
					PrintInfoNew();
					break;

				case FileCommand.ProjectsManager:
					_dialogService.ShowProjectManagerDialog();
					PrintInfoNew();
					break;

				case FileCommand.Save:
					// The save variants are broadcast as tab events; this class does not save
					// anything itself.
					_tabService.SendEvent(TabEvents.Save);
					break;

				case FileCommand.SaveAs:
					_tabService.SendEvent(TabEvents.SaveAs);
					break;

				case FileCommand.SaveToProject:
					_tabService.SendEvent(TabEvents.SaveToProject);
					break;
			}
		}
	}

	/// <summary>
	/// `Settings` is always available. The other two depend on the active page's file controller,
	/// and any other value, or a missing active tab, gives false.
	/// </summary>
	private bool CanToolsCommand(SettingsKind? settingsKind)
	{
		if (settingsKind.HasValue)
		{
			switch (settingsKind.Value)
			{
				case SettingsKind.Settings:
					return true;

				case SettingsKind.CalcSettings:
					{
						ITab? tab = _tabService.ActiveTab;
						if (tab is null)
						{
							return false;
						}

						return tab.ActiveTabPage.FileController.SupportsCalcSettings;
					}

				case SettingsKind.ProjectNote:
					{
						ITab? tab = _tabService.ActiveTab;
						if (tab is null)
						{
							return false;
						}

						return tab.ActiveTabPage.FileController.SupportsProjectNote;
					}
			}
		}

		return false;
	}

	private void OnToolsSettings(SettingsKind? settingsKind)
	{
		if (settingsKind.HasValue)
		{
			switch (settingsKind.Value)
			{
				case SettingsKind.Settings:
					// The second argument is true only when at most one tab is open.
					_dialogService.ShowSettingsDialog(CountryCode, _tabService.Tabs.Count <= 1);
					break;

				case SettingsKind.CalcSettings:
					_tabService.SendEvent(TabEvents.CalcSettings);
					break;

				case SettingsKind.ProjectNote:
					_tabService.SendEvent(TabEvents.ProjectNote);
					break;
			}
		}
	}

	private bool CanExecuteHelpCommand(HelpMenuItem? menuBarItem)
	{
		return true;
	}

	private void HelpMenuBarExecuted(HelpMenuItem? menuBarItem)
	{
		if (menuBarItem.HasValue)
		{
			switch (menuBarItem.Value)
			{
				case HelpMenuItem.ViewHelp:
					// With no active tab, null is passed as the help target.
					Help.NavigateTo(_tabService.ActiveTab?.ActiveTabPage.FileController.GetHelpString());
					break;

				case HelpMenuItem.Licence:
					// Non-blocking mode; the validity result is ignored here.
					OnOpenLicenceWindow(false);
					break;

				case HelpMenuItem.About:
					_dialogService.ShowAboutDialog();
					break;
			}
		}
	}

	/// <summary>
	/// A new active tab can change which commands are enabled and which country code applies.
	/// </summary>
	public void OnTabSwitched(ITab? oldTab, ITab? newTab)
	{
		PrintInfoCommand.RaiseCanExecuteChanged();
		ToolsCommand.RaiseCanExecuteChanged();
		HelpCommand.RaiseCanExecuteChanged();

		RefreshCountryCode();
	}

	public void OnNewTab(ITab? tab)
	{
	}

	public void OnTabClosed(ITab? tab)
	{
	}

	public void OnTabPageStatePropertyChanged(ITab? tab, string propertyName)
	{
		// Only a change of the property named `CountryCode` triggers a refresh.
		if (propertyName == nameof(CountryCode))
		{
			RefreshCountryCode();
		}
	}

	public void OnTabPageChanged(ITab? tab, ITabPage? oldPage)
	{
		PrintInfoCommand.RaiseCanExecuteChanged();
		ToolsCommand.RaiseCanExecuteChanged();
		RefreshCountryCode();
	}

	private void RefreshCountryCode()
	{
		// With no active page, the previous `CountryCode` is kept.
		ITabPage? activeTabPage = _tabService?.ActiveTab?.ActiveTabPage;

		if (activeTabPage is not null)
		{
			CountryCode = activeTabPage.FileController.ItemCountryCode;
		}
	}

	private void PrintInfoNew()
	{
		// Requeries the tools and project commands only, not `PrintInfoCommand`.
		ToolsCommand.RaiseCanExecuteChanged();
		ProjectCommand.RaiseCanExecuteChanged();
	}

	/// <summary>
	/// Opening the named wait handle reports whether this call created it. If so, a process is
	/// started from the license manager executable next to this assembly. If not, after a 100 ms
	/// pause, a running process with that executable path is searched for and brought forward. In
	/// blocking mode the handle is set and the call waits for that process to exit. The result
	/// always comes from `IsSecondaryRecordValid`.
	/// </summary>
	private bool OnOpenLicenceWindow(bool isFromFromCommandLicenceManager = true)
	{
		EventWaitHandle loginWindowWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset, Language.Resources.WINDOW_IS_CREATED, out bool isLincenceActivation);
		string targetPathFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), Language.Resources.LICENCE_MANAGER_SERVICE_PROCESS_EXE);
		Process? process = null;

		if (isLincenceActivation)
		{
			process = Process.GetCurrentProcess();
			process.StartInfo.FileName = targetPathFile;
			process.Start();
		}
		else
		{
			Thread.Sleep(100);

			Process[] currentProcesses = Process.GetProcessesByName(Language.Resources.LICENCE_MANAGER_SERVICE_PROCESS);
			for (int i = 0; i < currentProcesses.Length; i++)
			{
				Process p = currentProcesses[i];
				// Paths are compared case-insensitively, and the first match wins.
				if (string.Equals(p.MainModule.FileName, targetPathFile, StringComparison.OrdinalIgnoreCase))
				{
					process = p;
					MakeWindowForegroundWithTopMost(p);
					break;
				}
			}
		}

		if (isFromFromCommandLicenceManager)
		{
			// The named handle stays signalled because it is manual-reset.
			loginWindowWaitHandle.Set();
			if (process is not null)
			{
				process.WaitForExit();
			}
		}

		return _client.IsSecondaryRecordValid();
	}

	/// <summary>
	/// Walks the top-level windows with `FindWindowEx`, starting after a zero handle, and stops
	/// when zero comes back. It keeps each handle whose owning process id equals `processId`.
	/// </summary>
	private static nint[] GetProcessWindowHandles(int processId)
	{
		nint[] retWindowHandles = new nint[256];
		int foundWindowsCount = 0;

		nint nextWindow = IntPtr.Zero;
		int processWindowId;
		do
		{
			// Receiving handle of next window.
			nextWindow = NativeMethods.FindWindowEx(IntPtr.Zero, nextWindow, null, null);

			// Receiving process id of next window handle.
			nint nextWindowProcessId = NativeMethods.GetWindowThreadProcessId(nextWindow, out processWindowId);

			// Compare process id associated with window handle with searched process id
			if (processWindowId == processId)
			{
				// The window handle belongs to a window of the process.
				retWindowHandles[foundWindowsCount] = nextWindow;
				++foundWindowsCount;
			}
		} while (nextWindow != IntPtr.Zero);

		// Trims the buffer to the matches found; three matches give an array of length 3.
		Array.Resize(ref retWindowHandles, foundWindowsCount);

		return retWindowHandles;
	}

	private static void MakeWindowForegroundWithTopMost(Process window)
	{
		// If bringing the main window forward succeeds, every window of the process gets
		// `SetWindowPos` with the fixed arguments shown; otherwise only the main window does.
		if (NativeMethods.SetForegroundWindow(IntPtr.Zero, window.MainWindowHandle))
		{
			nint[] windowHandles = GetProcessWindowHandles(window.Id);

			if (windowHandles is not null && windowHandles.Length != 0)
			{
				for (int i = 0; i < windowHandles.Length; ++i)
				{
					bool result = NativeMethods.SetWindowPos(windowHandles[i], -1, 0, 0, 0, 0, 3);
				}

				return;
			}
		}
		else
		{
			bool resultMain = NativeMethods.SetWindowPos(window.MainWindowHandle, -1, 0, 0, 0, 0, 3);
		}
	}
}
