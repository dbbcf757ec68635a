/*
 * Starts the Prism desktop shell. OnStartup hooks the global exception handlers and adds this
 * process to a cross-process list in shared memory. It then sets the UI and format cultures from
 * saved settings and hands over to Prism, which uses RegisterTypes and ConfigureModuleCatalog to
 * fill the container that CreateShell and OnInitialized resolve from. OnInitialized opens a home
 * tab and starts a version check that prefers a local XML file over a download. Every unhandled
 * exception goes through ShowUnhandledException, which reports it and shuts the application down.
 */
using Activation;
using PrideZa.Diagnostics;
using PrideZa.License.Seat;
using Microsoft.Extensions.DependencyInjection;
using Prism.Events;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Unity;
using Pelvilor.Common;
using Pelvilor.Common.Events;
using Pelvilor.Common.SideRailsDesigner;
using Pelvilor.Common.Tabs;
using Pelvilor.DataModel;
using ZalveVan.Properties;
using ZalveVan.Tabs;
using ZalveVan.Views;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml;

namespace Licensing
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public sealed partial class ShellApplication : PrismApplication
	{
		/// <summary>
		/// Fetched only when the local version file is absent.
		/// </summary>
		private const string VersionURL = "http://updates.example/static/downloads/cs/info.xml";

		private const string LocalVersionFolder = "Resources";

		/// <summary>
		/// Relative path, so File.Exists resolves it against the current working directory rather
		/// than the executable's folder.
		/// </summary>
		private const string LocalVersionFile = @"Resources\Version.xml";

		/// <summary>
		/// Every process opening these names shares one mapped region and one mutex, and the mutex
		/// serializes each read-modify-write of the shared process id list.
		/// </summary>
		private const string SharedMemoryName = "DesignerSharedMemory";

		private const string SharedMemoryMutexName = "DesignerSharedMemoryMutex";

		/// <summary>
		/// Region size in bytes. After the 4-byte count header it holds at most (20480 - 4) / 4 =
		/// 5119 ids.
		/// </summary>
		private const int SharedMemorySize = 20480;

		/// <summary>
		/// Created once when the type loads. OnExit disposes it after logging the exit code.
		/// </summary>
		private static readonly IDisposable ideaDiagnostics =
			InitDiagnostics.InitLogger(useNonBlockingLoggerDispatcher: false, debugLogMessages: true, string.Empty, useFastMessageQueue: false, LoggerCreationOptions.AppendToFile);

		private readonly IIdeaLogger Logger = DiagCon.LogFactory.CreateLogger("PfApp", creationOptions: LoggerCreationOptions.AppendToFile);

		public ShellApplication()
		{
		}

		/// <summary>
		/// Held for the process lifetime so the named region stays open for the exit handler to
		/// reopen a view on.
		/// </summary>
		private MemoryMappedFile MemoryMappedFile
		{
			get;
			set;
		}

		private Mutex MemoryMutex
		{
			get;
			set;
		}

		protected override void ConfigureModuleCatalog(IModuleCatalog moduleCatalog)
		{
			// Each module is added by assembly-qualified name with WhenAvailable, so Prism
			// initializes all five when the catalog loads instead of on demand.
			moduleCatalog.AddModule(new ModuleInfo() { ModuleType = typeof(Pelvilor.ClimaLoads.ClimaLoadsModule).AssemblyQualifiedName, ModuleName = typeof(Pelvilor.ClimaLoads.ClimaLoadsModule).Name, InitializationMode = InitializationMode.WhenAvailable });
			moduleCatalog.AddModule(new ModuleInfo() { ModuleType = typeof(Pelvilor.Purlins.PurlinsModule).AssemblyQualifiedName, ModuleName = typeof(Pelvilor.Purlins.PurlinsModule).Name, InitializationMode = InitializationMode.WhenAvailable });
			moduleCatalog.AddModule(new ModuleInfo() { ModuleType = typeof(Pelvilor.MezzanineFloors.MezzanineFloorModule).AssemblyQualifiedName, ModuleName = typeof(Pelvilor.MezzanineFloors.MezzanineFloorModule).Name, InitializationMode = InitializationMode.WhenAvailable });
			moduleCatalog.AddModule(new ModuleInfo() { ModuleType = typeof(Pelvilor.SideRails.SideRailsModule).AssemblyQualifiedName, ModuleName = typeof(Pelvilor.SideRails.SideRailsModule).Name, InitializationMode = InitializationMode.WhenAvailable });
			moduleCatalog.AddModule(new ModuleInfo() { ModuleType = typeof(Pelvilor.Universal.UniversalModule).AssemblyQualifiedName, ModuleName = typeof(Pelvilor.Universal.UniversalModule).Name, InitializationMode = InitializationMode.WhenAvailable });
		}

		protected override System.Windows.Window CreateShell()
		{
			// MainWindow is registered as a singleton in RegisterTypes, so later resolutions
			// return this same window.
			return this.Container.Resolve<MainWindow>();
		}

		protected override void OnExit(ExitEventArgs e)
		{
			base.OnExit(e);
			Logger.Info(e.ApplicationExitCode.ToString());
			// Disposed last so the exit code above can still be logged.
			ideaDiagnostics.Dispose();
		}

		protected override void OnInitialized()
		{
			// Runs first so the container and shell exist before the tab service is resolved.
			base.OnInitialized();

			var tabService = this.Container.Resolve<ITabService>();
			ITab newTab = tabService.NewTab();
			newTab.ChangePage(new DefaultTabPage(this.Container.Resolve<HomeView>()));
			newTab.Activate();
			// NotifyNewVersion is async void, so it returns at its first await and does not hold
			// up startup.
			NotifyNewVersion();
			Logger.Info(newTab.ToString());
		}

		protected override void OnStartup(StartupEventArgs e)
		{
			Logger.Info($"App OnStartup assembly '{Assembly.GetExecutingAssembly().GetName().Name}' version '{Assembly.GetExecutingAssembly()?.GetName()?.Version}'");

			// Three sources are routed to ShowUnhandledException: non-UI thread exceptions,
			// unobserved task exceptions and dispatcher exceptions.
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler((sender, args) =>
			{
				ShowUnhandledException(args.ExceptionObject as Exception);
			});

			TaskScheduler.UnobservedTaskException += new EventHandler<UnobservedTaskExceptionEventArgs>((sender, args) =>
			{
				ShowUnhandledException(args.Exception);
			});

			this.Dispatcher.UnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler((sender, args) =>
			{
				// Marking it handled stops WPF's default crash, but ShowUnhandledException still
				// shuts the application down.
				args.Handled = true;
				ShowUnhandledException(args.Exception);
			});

			var services = new ServiceCollection();

			SideRailsSceneProvider.ConfigureServices(services);

			services.AddTransient<ISeatStatusProvider, SeatStatusProvider>();

			// activation have to be before set UI lang
			InitActivationModule.DiContainerInicialization.ConfigureServices(services);

			// Blocks on the named mutex until no other instance is editing the shared list.
			RegisterRunningInstance();

			// UpgradeRequired defaults to True, so a fresh user config tries to copy earlier
			// settings. If that copy brings in a stored False, the first-run block below is
			// skipped.
			if (Settings.Default.UpgradeRequired)
			{
				Settings.Default.Upgrade();
			}

			// First-run seeding. A two-letter code with no UICultures member of that name is
			// stored as American. For example, "ja" gives CountryCode CEN and, unless UICultures
			// has "ja", American.
			if (Settings.Default.UpgradeRequired)
			{
				Settings.Default.UpgradeRequired = false;
				Settings.Default.FormatCulture = CultureInfo.CurrentCulture.Name;
				string cultureInfoEnconding = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
				Settings.Default.CountryCode = GetCountryCode(cultureInfoEnconding).ToString();
				if (!Enum.TryParse<UICultures>(cultureInfoEnconding, out _))
				{
					cultureInfoEnconding = TextContants.American;
				}

				Pelvilor.Common.Properties.SharedSettings.Default.UICulture = cultureInfoEnconding;
				Settings.Default.UICulture = cultureInfoEnconding;
				Settings.Default.Save();
				Pelvilor.Common.Properties.SharedSettings.Default.Save();
			}
			else
			{
				// A saved name that CultureInfo rejects is swallowed, and the thread keeps its
				// current UI culture.
				try
				{
					Thread.CurrentThread.CurrentUICulture = new CultureInfo(Pelvilor.Common.Properties.SharedSettings.Default.UICulture);
				}
				catch
				{
				}
			}

			// Ordinal comparison. Only an exact match with the France constant switches the
			// display language to en.
			if (string.Equals(Pelvilor.Common.Properties.SharedSettings.Default.UICulture, TextContants.France))
			{
				LanguageSwitchViewModel.ChangeDisplayLanguage((int)Languages.en);
			}

			HelpProvider.ChangeHelpType(HelpType.OnlineHelp);
			// Formatting follows the UI culture here, not the stored FormatCulture value.
			Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture;

			// Prism builds the container, modules and shell here, so all culture work above
			// happens before any view is created.
			base.OnStartup(e);
			// Class handlers apply to every TextBox in the process, so keyboard or mouse focus
			// selects its text.
			EventManager.RegisterClassHandler(typeof(TextBox), TextBox.GotKeyboardFocusEvent, new KeyboardFocusChangedEventHandler(TextBoxProperties.OnKeyboardFocusSelectText));
			EventManager.RegisterClassHandler(typeof(TextBox), TextBox.GotMouseCaptureEvent, new RoutedEventHandler(TextBoxProperties.OnMouseFocusSelectText));

			Telerik.Windows.Controls.LocalizationManager.Manager = new ResourceLocalizationManager();
		}

		protected override void RegisterTypes(IContainerRegistry containerRegistry)
		{
			containerRegistry.RegisterSingleton<MainWindow>();
			containerRegistry.RegisterSingleton<IProjectController, ZalveVan.Project.ProjectController>();
			containerRegistry.RegisterSingleton<IApplicationSettings, ZalveVan.AppSettings.ApplicationSettings>();
			containerRegistry.RegisterSingleton<ITabService, DefaultTabService>();
			containerRegistry.RegisterSingleton<IDialogService, ZalveVan.Services.DialogService>();

			containerRegistry.RegisterSingleton<IApplicationSettings, ZalveVan.AppSettings.ApplicationSettings>();

			containerRegistry.RegisterSingleton<IProjectItemDispatcherTabService, ProjectItemDispatcher>();

			containerRegistry.RegisterSingleton<IRecentFilesManager, RecentFilesManager>();

			containerRegistry.RegisterSingleton<ISideRailsGeometryValidator, SideRailsGeometryValidator>();
			containerRegistry.RegisterSingleton<ISideRailsSceneProvider, SideRailsSceneProvider>();

			// A single shared HttpClient instance, which GetOnlineVersion resolves for the
			// download.
			containerRegistry.RegisterInstance(new HttpClient());
		}

		/// <summary>
		/// Needs an exact lowercase match. Null, empty or unlisted codes fall to CEN; for example
		/// "cs" gives Cz and "fr" gives CEN.
		/// </summary>
		private static CountryCode GetCountryCode(string twoLetterCode)
		{
			if (!string.IsNullOrEmpty(twoLetterCode))
			{
				switch (twoLetterCode)
				{
					case "de":
						return CountryCode.De;
					case "cs":
						return CountryCode.Cz;
					case "sk":
						return CountryCode.Sk;
					case "pl":
						return CountryCode.Pl;
					case "hu":
						return CountryCode.HU;
					case "bg":
						return CountryCode.BG;
					case "ro":
						return CountryCode.RO;
				}
			}

			return CountryCode.CEN;
		}

		/// <summary>
		/// Writes the outer exception, then walks at most maxExceptions inner exceptions, each as
		/// message, source and stack trace. With 10 that is at most 11 entries.
		/// </summary>
		private static string ExtractAndFormatException(Exception ex, int maxExceptions)
		{
			int exceptionCount = 0;
			Exception ie = ex.InnerException;
			StringBuilder details = new StringBuilder(string.Concat(ex.Message, "\r\nSource: ", ex.Source, "\r\n", ex.StackTrace, "\r\n"));
			for (; ie != null && exceptionCount < maxExceptions; exceptionCount++, ie = ie.InnerException)
			{
				details.AppendFormat("{0}\r\nSource: {1}\r\n{2}\r\n", ie.Message, ie.Source, ie.StackTrace);
			}

			return details.ToString();
		}

		/// <summary>
		/// Returns null when no app_version is found or on any exception, after logging it. A
		/// present local file is used even if it has no version.
		/// </summary>
		private async Task<Version> GetOnlineVersion()
		{
			try
			{
				if (Directory.Exists(LocalVersionFolder) && File.Exists(LocalVersionFile))
				{
					using (XmlTextReader xmlTextReader = new XmlTextReader(File.OpenRead(LocalVersionFile), XmlNodeType.Document, null))
					{
						// A DOCTYPE is skipped rather than processed.
						xmlTextReader.DtdProcessing = DtdProcessing.Ignore;
						return GetInfoFromStream(xmlTextReader);
					}
				}

				var response = await Container.Resolve<HttpClient>().GetAsync(VersionURL);
				Stream input = await response.Content.ReadAsStreamAsync();
				using (XmlTextReader xmlTextReader = new XmlTextReader(input))
				{
					xmlTextReader.DtdProcessing = DtdProcessing.Ignore;
					return GetInfoFromStream(xmlTextReader);
				}
			}
			catch (HttpRequestException ex)
			{
				Logger.Error(string.Empty, ex);
			}
			catch (Exception ex)
			{
				Logger.Error("Unable to read version info", ex);
			}

			return null;
		}

		private static Version GetInfoFromStream(XmlTextReader xmlTextReader)
		{
			while (xmlTextReader.Read())
			{
				if (xmlTextReader.NodeType == XmlNodeType.Element)
				{
					if (xmlTextReader.Name == "app_version")
					{
						// Advances exactly one node. If a comment or other non-text node comes
						// first, the scan moves on to later elements.
						_ = xmlTextReader.Read();
						if (xmlTextReader.NodeType == XmlNodeType.Text)
						{
							return new Version(xmlTextReader.Value);
						}
					}
				}
			}

			return null;
		}

		private async void NotifyNewVersion()
		{
			Version currentVersion = Assembly.GetExecutingAssembly().GetName().Version;

			// get online version info
			Version onlineVersion = await GetOnlineVersion();
			if (onlineVersion != null && onlineVersion > currentVersion)
			{
				Container.Resolve<IEventAggregator>().GetEvent<NewVersionAvailableEvent>().Publish(onlineVersion);
				// The dialog result is discarded. The event is published before the message box is
				// shown.
				_ = Container.Resolve<IDialogService>().ShowMessageBox(ZalveVan.Properties.Resources.NewVersionAvailableCheck, null, MessageBoxButton.OK);
			}
		}

		/// <summary>
		/// Scans from the current position to the end for any nonzero byte and restores the
		/// position on both returns, so an all-zero region counts as empty.
		/// </summary>
		private bool IsStreamEmpty(Stream viewStream)
		{
			long position = viewStream.Position;
			int value = viewStream.ReadByte();
			while (value != -1)
			{
				if (value != 0)
				{
					viewStream.Seek(position, SeekOrigin.Begin);
					return false;
				}

				value = viewStream.ReadByte();
			}

			viewStream.Seek(position, SeekOrigin.Begin);
			return true;
		}

		/// <summary>
		/// Layout is one Int32 count followed by that many Int32 ids. A negative count, or one
		/// needing more bytes than remain, gives an empty array instead of an overrun.
		/// </summary>
		private static int[] ReadIndices(Stream viewStream)
		{
			// leaveOpen is true, so the caller still owns and disposes the view stream.
			using (var reader = new BinaryReader(viewStream, Encoding.UTF8, true))
			{
				int count = reader.ReadInt32();
				if (count < 0 || count > (viewStream.Length - viewStream.Position) / sizeof(int))
				{
					return Array.Empty<int>();
				}

				int[] indices = new int[count];
				for (int i = 0; i < count; i++)
				{
					indices[i] = reader.ReadInt32();
				}

				return indices;
			}
		}

		/// <summary>
		/// Rewrites the whole list from offset zero each time.
		/// </summary>
		private static void WriteIndices(Stream viewStream, int[] indices)
		{
			viewStream.Seek(0L, SeekOrigin.Begin);
			// Zeroes the view first so that ids left from a longer previous list do not remain
			// after the new, shorter one.
			viewStream.Write(new byte[SharedMemorySize], 0, (int)viewStream.Length - 1);
			viewStream.Seek(0L, SeekOrigin.Begin);
			using (var writer = new BinaryWriter(viewStream, Encoding.UTF8, true))
			{
				writer.Write(indices.Length);
				foreach (int index in indices)
				{
					writer.Write(index);
				}
			}
		}

		private void RegisterRunningInstance()
		{
			// CreateOrOpen joins the region if another instance already made it.
			MemoryMappedFile = MemoryMappedFile.CreateOrOpen(SharedMemoryName, SharedMemorySize);
			bool createdNew;
			MemoryMutex = new Mutex(false, SharedMemoryMutexName, out createdNew);
			MemoryMutex.WaitOne();

			MemoryMappedViewStream viewStream = MemoryMappedFile.CreateViewStream();
			int[] payload = null;
			// An unreadable payload is swallowed, and the list then restarts holding only this
			// process id.
			if (!IsStreamEmpty(viewStream))
			{
				try
				{
					payload = ReadIndices(viewStream);
				}
				catch
				{
				}
			}

			int[] indices = payload == null ? Array.Empty<int>() : payload;
			List<int> indexList = new List<int>(indices);
			// Appends without checking for an existing entry.
			indexList.Add(Process.GetCurrentProcess().Id);
			indices = indexList.ToArray();

			WriteIndices(viewStream, indices);
			viewStream.Flush();
			viewStream.Dispose();
			MemoryMutex.ReleaseMutex();

			// The id is removed only when the Exit event runs. The handler reuses the captured
			// locals under the same mutex.
			Application.Current.Exit += new ExitEventHandler((sender, args) =>
			{
				MemoryMutex.WaitOne();
				viewStream = MemoryMappedFile.CreateViewStream();
				payload = ReadIndices(viewStream);
				indices = payload;
				indexList = new List<int>(indices);
				// List.Remove drops only the first matching id.
				indexList.Remove(Process.GetCurrentProcess().Id);
				indices = indexList.ToArray();

				WriteIndices(viewStream, indices);
				viewStream.Flush();
				viewStream.Dispose();
				MemoryMutex.ReleaseMutex();
			});
		}

		/// <summary>
		/// Matches exact exception messages. Denied license access logs the version and shows a
		/// box, a closed session is only logged, and anything else is logged as an error with a
		/// generic box.
		/// </summary>
		private void ShowAccessException(UnauthorizedAccessException ex)
		{
			string contactMessage = string.Format(ZalveVan.Properties.Resources.AccessExceptionFormat, ZalveVan.Properties.Resources.SupportContact);
			if (string.Equals(ex.Message, "Access to the license is denied."))
			{
				Logger.Info(string.Format("License access denied, version {0}", Assembly.GetEntryAssembly()?.GetName()?.Version));
				System.Windows.MessageBox.Show(string.Concat(ZalveVan.Properties.Resources.LicenseAccessDenied, "\r\n", contactMessage), ZalveVan.Properties.Resources.ErrorCaption, MessageBoxButton.OK, MessageBoxImage.Error);
				return;
			}

			if (string.Equals(ex.Message, "The license session was closed."))
			{
				Logger.Info(ZalveVan.Properties.Resources.SessionClosed);
				return;
			}

			Logger.Error("ShowAccessException", ex);
			System.Windows.MessageBox.Show(string.Concat(ZalveVan.Properties.Resources.AccessDenied, "\r\n", contactMessage), ZalveVan.Properties.Resources.ErrorCaption, MessageBoxButton.OK, MessageBoxImage.Error);
		}

		/// <summary>
		/// Searches e and its inner chain for the first UnauthorizedAccessException. A null e skips
		/// the loop and takes the general path.
		/// </summary>
		private void ShowUnhandledException(Exception e)
		{
			UnauthorizedAccessException ua = null;
			Exception ex = e;
			while (ex != null)
			{
				if (ex is UnauthorizedAccessException uaa)
				{
					ua = uaa;
					break;
				}

				ex = ex.InnerException;
			}

			if (ua != null)
			{
				ShowAccessException(ua);
			}
			else
			{
				Logger.Error("Fatal error", e);

				var errorMessage = string.Concat(ZalveVan.Properties.Resources.UnhandledExceptionMessage, "\r\n", string.Format(ZalveVan.Properties.Resources.ContactSupportFormat, ZalveVan.Properties.Resources.SupportContact), "\r\n", ZalveVan.Properties.Resources.CopyErrorToClipboardQuestion);
				Logger.Info("ShowBugReport");
				if (System.Windows.MessageBox.Show(errorMessage, "Fatal error", MessageBoxButton.YesNo, MessageBoxImage.Error) == MessageBoxResult.Yes)
				{
					Logger.Info("ShowBugReport - Continue");
					// Copies the text from ExtractAndFormatException with up to ten inner
					// exceptions.
					Clipboard.SetData(DataFormats.Text, ExtractAndFormatException(e, 10));
				}
			}

			Logger.Info("ShowBugReport - Closing application");
			// Reached on every path, including access errors and dispatcher exceptions already
			// marked handled.
			Application.Current.Shutdown();
		}
	}
}
