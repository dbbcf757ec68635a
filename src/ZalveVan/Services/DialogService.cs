/*
 * Opens most of the application's modal windows and returns what the user entered. Most public
 * methods build a view and its input, place it in a DialogWindow, wait for ShowDialog, and on a
 * true result copy the edited values back into settings, the project controller or the caller's
 * objects. The editor dialogs go through ShowDialogWindowInternal, which hands the input to the
 * view's IDialogWindowViewModel through OnOpen and reads GetResult after OK, so a null return
 * means cancel. The main window, project controller, application settings and Unity container are
 * shared by all calls, and a static flag limits the CEN wind notice to one showing.
 */
using Pelvilor.Common;
using Pelvilor.Common.Combinations;
using Pelvilor.Common.FireResistance;
using Pelvilor.Common.Protection;
using Pelvilor.Common.Report;
using Pelvilor.Common.SandwichPanel;
using Pelvilor.Common.SideRailsDesigner;
using Pelvilor.Common.Universal;
using Pelvilor.Common.ViewModels;
using Pelvilor.CalcController.Combinations;
using Pelvilor.ClimaLoads;
using Pelvilor.ClimaLoads.Services;
using Pelvilor.ClimaLoads.Views.Wind;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Snow;
using Pelvilor.DataModel.Universal;
using Pelvilor.DataModel.Wind;
using ZalveVan.Properties;
using ZalveVan.ViewModels;
using ZalveVan.Views;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Unity;

namespace ZalveVan.Services
{
	/// <summary>
	/// Implements IDialogService; each method blocks until its window closes, since every window is
	/// opened with ShowDialog.
	/// </summary>
	internal class DialogService : IDialogService
	{
        /// <summary>
        /// Compared against the second license value in ShowReport to choose the short report
        /// footer.
        /// </summary>
        internal const string PelvilorLC =  "pelvilor";
		private readonly IApplicationSettings _applicationSettings;
		private readonly IUnityContainer _container;
		private readonly IProjectController _projectController;
		/// <summary>
		/// Set as Owner only by ShowDialogWindowInternal and ShowCladdingRulesViolationDialog; the
		/// other windows built here get no owner.
		/// </summary>
		private MainWindow _mainWindow;

		/// <summary>
		/// Stores the four dependencies as given; nothing is checked for null here.
		/// </summary>
		public DialogService(MainWindow mainWindow, IProjectController projectController,
			IApplicationSettings applicationSettings, IUnityContainer container)
		{
			_mainWindow = mainWindow;
			_projectController = projectController;
			_applicationSettings = applicationSettings;
			_container = container;
		}

		public void ShowAboutDialog()
		{
			AboutView view = new AboutView();
			// Fixed 800 by 500 window with only an OK button; nothing is read back from the view.
			DialogWindow window = new DialogWindow(false, false)
			{
				Width = 800,
				Height = 500,
				Button = MessageBoxButton.OK,
				Title = Pelvilor.Resources.Properties.Resources.MenuAbout.Replace("_", string.Empty),
				Content = view
			};
			window.ShowDialog();
		}

		public void ShowCladdingRulesViolationDialog(object view)
		{
			// The second constructor argument is the flag that ShowDialogWindowInternal passes as
			// resizeToContent, here true with a 400 by 50 starting size.
			DialogWindow window = new DialogWindow(false, true)
			{
				Content = view,
				Owner = _mainWindow,
				Button = MessageBoxButton.OK,
				Width = 400,
				Height = 50
			};
			window.ShowDialog();
		}

		/// <summary>
		/// Public entry to ShowDialogWindowInternal with no size, no scroll wrapper and no menu
		/// bar; returns the view model's result, or null on cancel or when the view has no
		/// IDialogWindowViewModel.
		/// </summary>
		public object ShowDialogWindow(object view, object data, MessageBoxButton? buttons = null)
		{
			return ShowDialogWindowInternal(view, data, buttons);
		}

		public string ShowFileDialog(string filter, string path = null)
		{
			// Returns whatever the helper returns for the chosen file.
			return FileFolderDialogHelper.OpenFileDialog(filter, path);
		}

		public MessageBoxResult ShowMessageBox(string messageText, string caption = null,
			MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.None)
		{
			return Pelvilor.Common.MessageBox.Show(messageText, caption, button, icon);
		}

		public void ShowError(string messageText, string caption = null)
		{
			// Same call as ShowMessageBox with the button fixed to OK and the error icon; the
			// result is dropped.
			Pelvilor.Common.MessageBox.Show(messageText, caption, MessageBoxButton.OK, MessageBoxImage.Error);
		}

		public void ShowInfo(string messageText, string caption = null)
		{
			Pelvilor.Common.MessageBox.Show(messageText, caption, MessageBoxButton.OK, MessageBoxImage.Information);
		}

		/// <summary>
		/// Nothing is created when the dialog is cancelled.
		/// </summary>
		public void ShowNewProjectDialog()
		{
			// The view model starts with the current date; true marks it as the new-project form.
			ProjectInfoViewModel vm = new ProjectInfoViewModel(_projectController, this, true, null)
			{
				Date = DateTime.Now
			};

			ProjectInfoView view = new ProjectInfoView() { DataContext = vm };

			DialogWindow dialogWindow = new DialogWindow(true, false)
			{
				Title = Resources.NewProject,
				Button = MessageBoxButton.OKCancel,
				Content = view
			};

			if (dialogWindow.ShowDialog() == true)
			{
				// The project is created in the configured project folder under the entered name,
				// then UpdateProject copies the rest of the form into it, and only then is it
				// saved.
				IProject project = _projectController.CreateProject(_applicationSettings.ProjectDir, vm.Name);
				vm.UpdateProject(project);
				_projectController.SaveProject();
			}
		}

		public void ShowProjectManagerDialog()
		{
			// The view model lists projects from the folder held in the application settings.
			ProjectsManagerViewModel vm = new ProjectsManagerViewModel(_projectController, this)
			{ ProjectDirectory = _applicationSettings.ProjectDir };

			ProjectsManagerView view = new ProjectsManagerView() { DataContext = vm };

			// Button is left null, so this window gets no standard button set from this call.
			DialogWindow window = new DialogWindow(false, false)
			{
				Width = 1000,
				Height = 600,
				Title = Pelvilor.Resources.Properties.Resources.MenuProjectsManager.Replace("_", string.Empty),
				Button = null,
				Content = view
			};

			window.ShowDialog();

			IProject project = _projectController.Project;
		}

		/// <summary>
		/// Builds the print footer from the localized version label, the program version and an
		/// optional license string, then shows the HTML report at htmlFilePath.
		/// </summary>
		public void ShowReport(string htmlFilePath, DateTime date, Action<DateTime, ReportBuilderBase.ReportActionType, Action<string>> regenerateDocument, bool showSettingsButtom = true)
		{
			// Both values come from Licensing.LicenseChecker; only their string form is used
			// below.
			var test = Licensing.LicenseChecker.GetValue(864);
			var test2 = Licensing.LicenseChecker.GetValue(879);
            
			// Example: with label L, version V and license string S the full footer reads "L V,
			// S"; the short form below yields "L V".
			string footerFormat = "{0} {1}, {2}";

			string teststring = test as string;
			// The && binds tighter than ||, so the short footer is used when the first module
			// value is not a string, or when the second equals PelvilorLC and PrintEmail is off.
			if (teststring == null || (test2 as string) == PelvilorLC && !_applicationSettings.PrintEmail)
            {
				// Dropping the comma and emptying the third part leaves no trailing separator in
				// the footer.
				footerFormat = "{0} {1}{2}";
				teststring = string.Empty;
            }

			// The label is looked up in the report culture, so it follows the report language even
			// when the UI uses another one.
			string version = string.Format(footerFormat, Pelvilor.Resources.Properties.Resources.ResourceManager.GetString("Version", GetReportCulture()), WindowHeaderViewModel.Version, teststring);

			ReportViewModel vm = new ReportViewModel()
			{
				Document = new Uri(htmlFilePath),
				PrintFooter = version,
				Date = date,
				RegenerateDocument = regenerateDocument,
				ShowSettingsButtom = showSettingsButtom
			};

			ReportView view = new ReportView() { DataContext = vm };

			DialogWindow window = new DialogWindow(false, false)
			{
				Width = 800,
				Button = MessageBoxButton.OK,
				Content = view
			};

			window.ShowDialog();
		}

		/// <summary>
		/// Edits the stored user options and, on OK, persists them and applies them to the running
		/// program.
		/// </summary>
		public void ShowSettingsDialog(CountryCode countryCode, bool isHomeTabOnly)
		{
			string projectsDir = Settings.Default.UserProjectsDir;
			// An empty stored folder falls back to the default user projects folder built from the
			// ProjectsDirName resource.
			if (string.IsNullOrEmpty(projectsDir))
				projectsDir = PathHelper.GetUserProjectsDir(Resources.ProjectsDirName);

			FirstStartViewModel vm = new FirstStartViewModel(countryCode, isHomeTabOnly)
			{
				ProjectsDir = projectsDir,
				ExpandCountryCodeByDefault = Settings.Default.ExpandCountryCodeByDefault,
				BrMaterial = Settings.Default.BrMaterial,
				PrintEmail = Settings.Default.PrintEmail
			};
			FirstStartView view = new FirstStartView() { DataContext = vm };
			DialogWindow window = new DialogWindow(true, false)
			{
				Title = Pelvilor.Resources.Properties.Resources.MenuOptions.Replace("_", string.Empty),
				Content = view
			};

			if (window.ShowDialog() == true)
			{
				projectsDir = vm.ProjectsDir;
				// All four options are written before Save so they are persisted together.
				Settings.Default.UserProjectsDir = vm.ProjectsDir;
				Settings.Default.ExpandCountryCodeByDefault = vm.ExpandCountryCodeByDefault;
				Settings.Default.BrMaterial = vm.BrMaterial;
				Settings.Default.PrintEmail = vm.PrintEmail;
				Settings.Default.Save();

				// Must follow the BrMaterial assignment above, because ResetProfiles reads
				// Settings.Default.BrMaterial.
				ResetProfiles();

				// The runtime project folder changes only after the settings have been saved.
				_applicationSettings.ProjectDir = projectsDir;
			}
		}

		public SideRailsDesignerResult ShowSideRailsDesignerDialog(SideRailsGeometry geometry, double claddingWeight, WallCladdingType wallCladdingType, SideRailsDesignerSource source)
		{
			var view = new SideRailsDesignerView();

			// The dialog receives geometry.Copy(), not the caller's instance.
			var args = new SideRailsDesignerArgs()
			{
				Geometry = geometry.Copy(),
				CladdingWeight = claddingWeight,
				WallCladdingType = wallCladdingType,
				Source = source,
			};

			// Opens at 820 by 730 and cannot shrink below 600 by 530; the cast yields null when
			// the user cancels.
			return (SideRailsDesignerResult)ShowDialogWindowInternal(view, args, MessageBoxButton.OKCancel, false, new Size(820, 730), new Size(600, 530));
		}

		/// <summary>
		/// Edits the print-out user info, the project info and the note; currentNote is changed
		/// only on OK.
		/// </summary>
		public void ShowUserInfoSettings(IProjectItem pi, ref string currentNote)
		{
			// Uses the item's own user info when it has one; otherwise a Clone of the
			// application's user info when there is an item, or the application's own instance
			// when there is none.
			IUserInfo dUserInfo = pi?.Info?.UserInfo;
			if (dUserInfo == null)
			{
				IUserInfo userInfo;
				if (pi != null)
				{
					userInfo = _applicationSettings.UserInfo.Clone();
				}
				else
				{
					userInfo = _applicationSettings.UserInfo;
				}
				dUserInfo = userInfo;
			}
			// Kept so the IsDirty check after the dialog looks at the same object the view model
			// edited.
			IUserInfo iUserInfo = dUserInfo;
			UserInfoViewModel userInfoVm = new UserInfoViewModel(dUserInfo, _applicationSettings);
			ProjectInfoViewModel projectInfoVm = new ProjectInfoViewModel(_projectController, null, false, userInfoVm);

			ProjectReportViewModel vm = new ProjectReportViewModel(userInfoVm, projectInfoVm, currentNote);
			// With neither an open project nor an item only the user info is shown: project info
			// and note are hidden and the date is reset to now.
			if (_projectController.Project == null && pi == null)
			{
				vm.VisibilityProjectInfo = Visibility.Collapsed;
				vm.VisibilityNote = Visibility.Collapsed;
				projectInfoVm.Date = DateTime.Now;
				userInfoVm.TypeOfDate = TypeOfDate.Default;
			}
			else
			{
				if (pi == null)
				{
					// The note belongs to a project item, so it is hidden when none is given.
					vm.VisibilityNote = Visibility.Collapsed;
				}
				// An open project is shown when the item has no project of its own; an item's
				// project is shown next; otherwise the date is reset to now.
				if (_projectController.Project != null && pi?.Info.Project == null)
				{
					projectInfoVm.SetProject(_projectController.Project);
				}
				else if (pi.Info.Project != null)
				{
					projectInfoVm.SetProject(pi.Info.Project);
					if (userInfoVm.TypeOfDate == TypeOfDate.Default)
					{
						projectInfoVm.Date = DateTime.Now;
						userInfoVm.TypeOfDate = TypeOfDate.Default;
					}
				}
				else
				{
					projectInfoVm.Date = DateTime.Now;
					userInfoVm.TypeOfDate = TypeOfDate.Default;
				}
				// The project name is editable only when no project is open.
				if (_projectController.Project == null)
				{
					projectInfoVm.IsNameEnabled = true;
				}
			}


			Action userControlAction = null;

			// The extra window action that clears both forms is offered only when the project info
			// part is visible.
			if (vm.VisibilityProjectInfo != Visibility.Collapsed)
			{
				userControlAction = () =>
				{
					projectInfoVm.Clear();
					userInfoVm.Clear();
				};
			}
			UserInfoView view = new UserInfoView() { DataContext = vm };
			DialogWindow window = new DialogWindow(true, false)
			{
				Title = Pelvilor.Resources.Properties.Resources.MenuSettingsPrintOut,
				Button = MessageBoxButton.OKCancel,
				UserControlAction = userControlAction,
				Content = view
			};

			bool? dialogResult = window.ShowDialog();
			// Same test as ShowDialog() == true: a null or false result leaves everything
			// unchanged.
			if (dialogResult.HasValue && dialogResult.Value)
			{
				currentNote = vm.CurrentNote;
				// Copies the form into the user info object, which is what sets its IsDirty flag
				// for the check below.
				userInfoVm.UpdateData();
				// The item gets the user info only when it was actually changed.
				if (pi?.Info != null && iUserInfo.IsDirty)
				{
					pi.Info.UserInfo = iUserInfo;
				}
				// With an item, a user project is created from the entered name and attached to
				// it; when a project is also open, the same form values are written into that
				// project, which is then saved.
				if (pi?.Info != null && projectInfoVm != null)
				{
					if (_projectController.Project == null)
					{
						IProject project = _projectController.CreateUserProject(projectInfoVm.Name);
						projectInfoVm.UpdateProject(project);
						pi.Info.Project = project;
					}
					else
					{
						IProject project = _projectController.CreateUserProject(projectInfoVm.Name);
						projectInfoVm.UpdateProject(project);
						projectInfoVm.UpdateProject(_projectController.Project);
						_projectController.SaveProject();
						pi.Info.Project = project;
					}
				}
				else if (_projectController.Project != null)
				{
					projectInfoVm.UpdateProject(_projectController.Project);
					_projectController.SaveProject();
				}
			}
		}

		/// <summary>
		/// Returns true and writes the edits back into combinationsStructureDict and
		/// loadCaseSettings only when the user confirms.
		/// </summary>
		public bool ShowCombinationDialog(CountryCode countryCode, string title, ref LoadCaseSettings loadCaseSettings, IList<TypeOfLoadCase> availableLoadCases, 
			IDictionary<CombinationStructure, CombinationsAndLoadCases> combinationsStructureDict, 
			CombinationStructure? combinationStructure, Action<CombinationsAndLoadCases> fcePostCreateDefaulAction)
		{
			var view = new CombinationView();
			bool isGlobalSettings;
			IDictionary<CombinationStructure, CombinationsEditArgsStructure> combinationsEditArgsStructure = new Dictionary<CombinationStructure, CombinationsEditArgsStructure>();
			IDictionary<CombinationStructure, CombinationsAndLoadCases> defaultCombination = new Dictionary<CombinationStructure, CombinationsAndLoadCases>();
			ICombinationGenerator generator = new CombinationGenerator();

			// A given structure edits only that entry; null edits every entry as global settings.
			if (combinationStructure != null)
			{
				isGlobalSettings = false;
				// The indexer throws KeyNotFoundException when the structure is not a key of the
				// dictionary.
				defaultCombination.Add(combinationStructure.Value, generator.CreateDefaultForStructure(countryCode, loadCaseSettings, combinationStructure.Value, combinationsStructureDict[combinationStructure.Value].CombinationsULS.CombinationsFormula,
					combinationsStructureDict[combinationStructure.Value].UserCombinations));
				// The dialog edits a DeepClone, so the caller's entry changes only in the
				// copy-back after OK.
				var source = combinationsStructureDict[combinationStructure.Value].DeepClone();

				combinationsEditArgsStructure.Add(combinationStructure.Value, new CombinationsEditArgsStructure
				{
					CombinationsULS = source.CombinationsULS,
					CombinationsSLS = source.CombinationsSLS,
					CombinationsAccidental = source.CombinationsAccidental,
					LoadCases = source.LoadCases,
					UserCombinations = source.UserCombinations
				});
			}
			else
			{
				isGlobalSettings = true;

				foreach (var combinationsAndLoadCases in combinationsStructureDict)
				{
					var source = combinationsAndLoadCases.Value.DeepClone();
					// Keys come from source.CombinationStructure, so two entries with the same
					// structure would make Add throw ArgumentException.
					defaultCombination.Add(source.CombinationStructure, generator.CreateDefaultForStructure(countryCode, loadCaseSettings, source.CombinationStructure, 
						source.CombinationsULS.CombinationsFormula, source.UserCombinations));

					combinationsEditArgsStructure.Add(source.CombinationStructure, new CombinationsEditArgsStructure
					{
						CombinationsULS = source.CombinationsULS,
						CombinationsSLS = source.CombinationsSLS,
						CombinationsAccidental = source.CombinationsAccidental,
						LoadCases = source.LoadCases,
						UserCombinations = source.UserCombinations
					});
				}
			}

			var arg = new CombinationsEditArgs
			{
				MasterPage = 0,
				IsGlobalSettings = isGlobalSettings,
				CountryCode = countryCode,
				CombinationsEditArgsStructure = combinationsEditArgsStructure,
				DefaultCombination = defaultCombination,
				CombinationGenerator = generator,
				LoadCaseSettings = loadCaseSettings,
				AvailableLoadCases = availableLoadCases,
				ResourceKey = title,
				FcePostCreateDefaulAction = fcePostCreateDefaulAction,
				IsVisibleAccidental = countryCode != CountryCode.AU ? loadCaseSettings.IsVisibleAccidental : false,
				DialogService = this
			};

			// Default and minimum size are both 950 by 750, so the window can grow but never
			// shrink below its opening size.
			double width = 950d;
			CombinationViewModel dialogWindowViewModel = null;
			if (view is FrameworkElement frameworkElement)
			{
				// Captured by the default-button action below, which calls DefaultCombinations on
				// this view model.
				dialogWindowViewModel = frameworkElement.DataContext as CombinationViewModel;
			}

			var result = (CombinationsEditArgs)ShowDialogWindowInternal(view, 
				arg, 
				MessageBoxButton.OKCancel,
				false, new Size(width, 750d), new Size(width, 750d), 
				false, null, () => dialogWindowViewModel.DefaultCombinations(), () => Pelvilor.Resources.Properties.Resources.COMBI_Default);
			// A null result means cancel; the caller's dictionary and settings stay untouched.
			if (result != null)
			{
				loadCaseSettings = result.LoadCaseSettings;
				CombinationsAndLoadCases caseInfo = null;
				foreach (var pair in combinationsStructureDict)
				{
					// Only structures that were put in the edit set are copied back; in
					// single-structure mode all others are skipped.
					if (!combinationsEditArgsStructure.TryGetValue(pair.Key, out var val))
						continue;

					pair.Value.CombinationsULS = val.CombinationsULS;
					pair.Value.CombinationsSLS = val.CombinationsSLS;
					pair.Value.CombinationsAccidental = val.CombinationsAccidental;
					pair.Value.UserCombinations = val.UserCombinations;
					pair.Value.LoadCases = val.LoadCases;

					// caseInfo is the first edited entry in enumeration order, and only it feeds the log
					// information.
					caseInfo ??= pair.Value;
				}

				// caseInfo stays null when no key matched, and is passed on as it is.
				var log = CombinationHelper.GetCLogEventInformationCombination(countryCode, caseInfo);

				var logEvent = new CLogEventInformation
				{
					EventAction = "Combination",
					EventLabel = "ShowCombinationDialog",
					CLogEventInformationCombination = log
				};

				return true;
			}

			return false;
		}

		/// <summary>
		/// Resolves the country's wind module view and shows it with a wind menu bar; returns the
		/// edited WindLoad, or null on cancel.
		/// </summary>
		public WindLoad ShowWindModuleDialog(ViewState callingView, IProjectItem projectItem, CountryCode countryCode, WindLoad currentModel, double roofAngle, bool openFromModuleSameSpanBothApply = false)
		{
			ModuleViewBase windView = _container.Resolve<IClimaLoadsService>().GetWindView(countryCode);

			// Views that implement IHeaderView have their header hidden inside this dialog.
			if (windView is IHeaderView v)
			{
				v.HideHeader();
			}

			// The CEN notice appears at most once, because the flag is static and is cleared after
			// the first showing.
			if (countryCode == CountryCode.CEN && CanShowMessageCENWindModule)
			{
				Pelvilor.Common.MessageBox.Show(Pelvilor.Resources.Properties.Resources.WindModuleCEN, null, MessageBoxButton.OK, MessageBoxImage.Information);
				CanShowMessageCENWindModule = false;
			}

			WindLoadDialogArgs args = new WindLoadDialogArgs
			{
				CallingModule = callingView,
				Model = currentModel,
				CountryCode = countryCode,
				RoofAngle = roofAngle,
				ProjectItem = projectItem,
				OpenFromModuleSameSpanBothApply = openFromModuleSameSpanBothApply,
			};

			MenuBarWindView view = new MenuBarWindView();
			MenuBarWindViewModel vm = (MenuBarWindViewModel)view.DataContext;
			// The menu bar and the module view share the module's view model, so menu commands act
			// on the data shown in the dialog.
			vm.ModuleViewModel = windView.ViewModel;
			vm.CountryCode = countryCode;

			// No button set is passed; the window opens at 900 by 800 with a minimum of 900 by
			// 350.
			return (WindLoad)ShowDialogWindowInternal(windView, args, null, false, new Size(900d, 800d), new Size(900d, 350d), false, view);
		}

		/// <summary>
		/// Works like ShowWindModuleDialog with the snow view and snow menu bar, but without the
		/// CEN notice.
		/// </summary>
		public SnowLoad ShowSnowModuleDialog(ViewState callingView, int basicSnow, CountryCode countryCode, double loadWidth, SnowLoad currentModel, bool isSnowLoadAc, bool isSnowLoadAcc_2, double qdd, double combicoeff, bool doubleBending = false)
		{
			ModuleViewBase snowView = _container.Resolve<IClimaLoadsService>().GetSnowView(countryCode);

			if (snowView is IHeaderView v)
			{
				v.HideHeader();
			}

			SnowLoadDialogArgs args = new SnowLoadDialogArgs
			{
				CallingModule = callingView,
				BasicSnow = basicSnow,
				CountryCode = countryCode,
				LoadWidth = loadWidth,
				Model = currentModel,
				IsSnowLoadAc = isSnowLoadAc,
				IsSnowLoadAcc2 = isSnowLoadAcc_2,
				Qdd = qdd,
				Combicoeff = combicoeff,
				DoubleBending = doubleBending
			};

			MenuBarSnowView view = new MenuBarSnowView();
			MenuBarSnowViewModel vm = (MenuBarSnowViewModel)view.DataContext;
			vm.ModuleViewModel = snowView.ViewModel;
			vm.CountryCode = countryCode;

			// Narrower than the wind dialog: 720 by 800, minimum 720 by 350.
			return (SnowLoad)ShowDialogWindowInternal(snowView, args, null, false, new Size(720d, 800d), new Size(720d, 350d), false, view);

		}

		public SandwichPanelData ShowSandwichPanelDialog(SandwichPanelData sandwichPanelData)
		{
			SandwichPanelView view = new SandwichPanelView();
			SandwichPanelArgs args = new SandwichPanelArgs { Data = sandwichPanelData };
			// Default and minimum size are both 500 by 700; the result is null on cancel.
			return (SandwichPanelData)ShowDialogWindowInternal(view, args, MessageBoxButton.OKCancel, false, new Size(500d, 700), new Size(500d, 700));
		}

		public FireResistanceData ShowFireResistanceDialog(FireResistanceData fireResistanceData, StabilityRestriction purlinStability, CountryCode countryCode, bool canInputNormalForce)
		{
			FireResistanceView view = new FireResistanceView();
			FireResistanceArgs args = new FireResistanceArgs
			{
				Data = fireResistanceData,
				PurlinStability = purlinStability,
				CountryCode = countryCode,
				CanInputNormalForce = canInputNormalForce
			};
			// Default and minimum size are both 450 by 300; the result is null on cancel.
			return (FireResistanceData)ShowDialogWindowInternal(view, args, MessageBoxButton.OKCancel, false, new Size(450d, 300), new Size(450d, 300d));
		}

		public List<Pelvilor.DataModel.Purlins.LoadForce> ShowLoadForceDialog(List<Pelvilor.DataModel.Purlins.LoadForce> dta, double bayLength, bool talvedex)
		{
			return null;
		}

		public UniversalData ShowMemberEditUMDialog(UniversalData dta, CountryCode countryCode, bool v, int masterpage,int page, IList<TypeOfUILoadCase> loadCaseTypes)
		{
			MemberEditView view = new MemberEditView();
			
			// dta is read here, so it must not be null.
			MemberEditUMArgs args = new MemberEditUMArgs
			{
				Geometry = dta.Geometry,
				PointForces = dta.PointForces,
				Data = dta,
				Page = page,
				MasterPage = masterpage,
				CountryCode = countryCode,
                LoadCaseTypes = loadCaseTypes
            };
			double width = 750;
			double height = 600;

			// Width depends on the system: 1050 for Universal, 650 for Staircase, 750 otherwise;
			// the height is always 600.
			if(dta.UniversalDataSystem == UniversalDataSystem.Universal)
				width = 1050;

			if (dta.UniversalDataSystem == UniversalDataSystem.Staircase)
				width = 650;


            return (UniversalData)ShowDialogWindowInternal(view, args, MessageBoxButton.OKCancel, false, new Size(width, height), new Size(width, height));
		}

		public string ShowProjectNoteDialog(string note)
		{
			ProjectNoteViewModel vm = new ProjectNoteViewModel
			{
				Note = note,
			};
			ProjectNoteView view = new ProjectNoteView() { DataContext = vm };
			DialogWindow window = new DialogWindow(true, false)
			{
				Title = Pelvilor.Resources.Properties.Resources.Note,
				Button = MessageBoxButton.OKCancel,
				Content = view
			};

			// Returns null on cancel, so a caller can tell a cancel apart from an empty note.
			if (window.ShowDialog() == true)
			{
				return vm.Note;
			}
			return null;
		}

		/// <summary>
		/// Lists the changed parameter names under an explanatory text; only an OK button is shown
		/// and nothing is returned.
		/// </summary>
		public void ShowChangedParametersDialog(IEnumerable<string> parameters)
		{
			Grid grid = new Grid();
			// The first row sizes to the text; the second takes the remaining height so the list
			// scrolls inside it.
			grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition() { Height = GridLength.Auto });
			grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());

			grid.Children.Add(new TextBlock() { Margin = new Thickness(0, 0, 0, 10), Text = Pelvilor.Resources.Properties.Resources.InfoMsgFrom_TalveDex, TextWrapping = TextWrapping.Wrap });

			var scrollViewer = new ScrollViewer() { Content = new ItemsControl() { ItemsSource = parameters } };
			Grid.SetRow(scrollViewer, 1);
			grid.Children.Add(scrollViewer);

			// Gets a 450 by 250 opening size and no minimum size.
			ShowDialogWindowInternal(grid, null, MessageBoxButton.OK, false, new Size(450d, 250d));
		}

		private static void ResetProfiles()
		{
			// The static material must be set before ResetAll, which then rebuilds the profiles
			// with it.
			Profiles.BrMaterial = Settings.Default.BrMaterial;
			ProfilesManager.ResetAll();
		}

		/// <summary>
		/// Uses the name of the ReportCulture enum value as a culture name; any failure, such as an
		/// unknown culture name, falls back to the current thread's UI culture.
		/// </summary>
		private CultureInfo GetReportCulture()
		{
			try
			{
				UICultures uICulture = _applicationSettings.ReportCulture;

				return new CultureInfo(uICulture.ToString());
			}
			catch
			{
				return Thread.CurrentThread.CurrentUICulture;
			}
		}

		/// <summary>
		/// Both template dialogs pass only the data type and open at 650 by 420 with a 650 by 400
		/// minimum; the result is null on cancel.
		/// </summary>
		public UniversalModuleBaseTemplate ShowUniversalModuleTemplateDataDialog(CountryCode countryCode, Type datatype)
		{
			var universialModuleTemlpateView = new UniversalModulTemplateView();
			UniversalModulTemplateArgs args = new UniversalModulTemplateArgs
			{
				DataType = datatype
			};
			return (UniversalModuleBaseTemplate)ShowDialogWindowInternal(universialModuleTemlpateView, args, MessageBoxButton.OKCancel, false, new Size(650d, 420d), new Size(650d, 400d));
		}
		public CombinationsTemplate ShowCombinationsTemplateDataDialog(CountryCode countryCode, Type datatype)
		{
			var combinationTemplatView = new CombinationTemplateView();
			UniversalModulTemplateArgs args = new UniversalModulTemplateArgs
			{
				DataType = datatype
			};
			return (CombinationsTemplate)ShowDialogWindowInternal(combinationTemplatView, args, MessageBoxButton.OKCancel, false, new Size(650d, 420d), new Size(650d, 400d));
		}

		public void ShowCombinationReportSettingsDialog(bool userCombination, CombinationReportSettings combinationReportSettings, bool extremeVisible, bool connectionVisible, bool reactionsVisible)
		{
			CombinationReportSettingsView view = new CombinationReportSettingsView();
			CombinationReportSettingsViewModel vm = new CombinationReportSettingsViewModel
			{
				ReportType = combinationReportSettings.ReportType,
				ReportReactionType = combinationReportSettings.ReportReactionType,
				ReportConnectionType = combinationReportSettings.ReportConnectionType != ReportConnectionEnum.No,
				DefaultCombination = !userCombination,
				ExtremeVisible = extremeVisible,
				ConnectionVisible = connectionVisible,
				ReactionsVisible = reactionsVisible
			};
			view.DataContext = vm;
			DialogWindow dlg = new DialogWindow(true, false)
			{
				Title = Pelvilor.Resources.Properties.Resources.REPORT_CombinationSettings,
				Button = MessageBoxButton.OKCancel,
				Content = view
			};
			if (dlg.ShowDialog() == true)
			{
				combinationReportSettings.ReportType = vm.ReportType;
				combinationReportSettings.ReportReactionType = vm.ReportReactionType;
				// The reports leave the connection page out when the settings say No.
				combinationReportSettings.ReportConnectionType = vm.ReportConnectionType ? ReportConnectionEnum.Yes : ReportConnectionEnum.No;
			}
		}

		/// <summary>
		/// Returns true only when the user confirms with the box ticked; a cancel returns false
		/// even if it was ticked.
		/// </summary>
		public bool UserCombinationWillBeUsedDialog()
		{
			UserCombinationWillBeUsedView view = new UserCombinationWillBeUsedView();
			UserCombinationWillBeUsedViewModel vm = new UserCombinationWillBeUsedViewModel
			{
				DoNotShowNextTime = false,
			};
			view.DataContext = vm;
			DialogWindow dlg = new DialogWindow(true, false)
			{
				Button = MessageBoxButton.OK,
				Content = view
			};
			return dlg.ShowDialog() == true && vm.DoNotShowNextTime;
		}

		/// <summary>
		/// Static, so the CEN wind notice is shared by all instances and is not shown again once
		/// cleared.
		/// </summary>
		private static bool CanShowMessageCENWindModule = true;

		/// <summary>
		/// Common path for the editor dialogs: optionally wraps the view in a ScrollViewer, sizes
		/// and owns the window, opens the view model with data, and returns its result on OK.
		/// </summary>
		private object ShowDialogWindowInternal(object view, object data, MessageBoxButton? buttons = null, bool resizeToContent = false, Size? defaultSize = null, Size? minSize = null, bool scrollBar = false, object menuBar = null, Action userControlAction = null, Func<string> userText = null)
		{
			object useControl = view;

			if (scrollBar)
			{
				ScrollViewer scrollView = new ScrollViewer();

				scrollView.Content = useControl;

				useControl = scrollView;
			}

			// The first argument is true only when no default size is given.
			DialogWindow window = new DialogWindow(defaultSize == null, resizeToContent)
			{
				Content = useControl,
				Owner = _mainWindow,
				Button = buttons,
				UserControlAction = userControlAction,
				UserControlText = userText,
				MenuBar = menuBar
			};

			if (defaultSize != null)
			{
				window.Width = defaultSize.Value.Width;
				window.Height = defaultSize.Value.Height;
			}

			if (minSize != null)
			{
				window.MinWidth = minSize.Value.Width;
				window.MinHeight = minSize.Value.Height;
			}

			IDialogWindowViewModel dialogWindowViewModel = null;
			// The view model is read from the view itself, not from the scroll wrapper, so
			// wrapping does not hide it.
			if (view is FrameworkElement frameworkElement)
			{
				dialogWindowViewModel = frameworkElement.DataContext as IDialogWindowViewModel;
			}
			if (dialogWindowViewModel != null)
			{
				// OnOpen runs before ShowDialog so the view model has loaded its input and title
				// before the window appears.
				dialogWindowViewModel.OnOpen(data);
				window.Title = dialogWindowViewModel.Title;
			}

			// A view without an IDialogWindowViewModel returns null even after OK, the same as a
			// cancel.
			if (window.ShowDialog() == true)
			{
				if (dialogWindowViewModel == null)
				{
					return null;
				}

				return dialogWindowViewModel.GetResult();
			}

			return null;
		}
	}
}
