/*
 * Backs the eaves beam screen's commands. Validation helpers return an error text, or an empty
 * string when the value is fine. Wind zone lists are built from the wind load data and highlighted
 * when a zone is picked. ExecuteAction sends each command to the calculation, report, dialog or
 * cancellation code, and CanExecuteAction gates those commands. OnTabActivated subscribes to eaves
 * beam data events, and OnTabDeactivated removes that same subscription through the shared
 * eventSubscription field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Media;

using Instances;

using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Purlins;
using Pelvilor.Common;
using Pelvilor.Common.Events;
using Pelvilor.Common.FireResistance;
using Pelvilor.Common.Tabs;
using Pelvilor.Common.Wind;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Wind;
using Pelvilor.Purlins.Project;
using Pelvilor.Purlins.Views;
using Pelvilor.Resources.Properties;

namespace Pelvilor.Purlins.ViewModels
{
	/// <summary>
	/// View model of the eaves beam module.
	/// </summary>
	public partial class EavesViewModel : ModuleViewModel<EavesData>, INotifyDataErrorInfo, ITabEventHandler
	{
		#region Validation

		/// <summary>
		/// Validates the current eaves height.
		/// </summary>
		/// <returns>An error message if the value is incorrect.</returns>
		private string GetEavesHeightError()
		{
			return GetEavesHeightError(this.EavesHeight);
		}

		/// <summary>
		/// Validates the eaves height.
		/// </summary>
		/// <param name="distance">Value to validate.</param>
		/// <returns>An error message if the value is incorrect.</returns>
		internal static string GetEavesHeightError(double distance)
		{
			// An empty string means the value is valid.
			string message = string.Empty;

			double min = 0.2;
			double max = 14;

			// When talvedexUser is set, the allowed range widens from 0.2–14 to 0.05–30.
			if (talvedexUser)
			{
				min = 0.05;
				max = 30;
			}

			// DeltaLength widens each bound as a tolerance, so a value a little past a limit is
			// still accepted. With the default range, 14 plus that tolerance passes and 15 fails.
			// The message is filled with the limits of the range in use.
			if (distance < min - DeltaLength || distance > max + DeltaLength)
			{
				message = string.Format(Resources.Properties.Resources.ErrMsgValueOutOfRange, min, max);
			}

			return message;
		}
		#endregion Validation

		/// <summary>
		/// Highlights the selected roof wind zone.
		/// </summary>
		/// <param name="windZone"><see cref="EvlatraZoneResult"/>.</param>
		private void HighlightWindZone(EvlatraZoneResult windZone)
		{
			string zone = null;
			// Roof zone pressures are applied before any null check, so they are updated even when
			// the zone list is missing or the zone is not in it.
			ApplyRoofZonePressures(windZone, WindLoad.RoofType);
			if (WindZones == null)
			{
				return;
			}
			zone = WindZonesHelper.GetZoneDisplayName(windZone);
			if (zone == null)
			{
				return;
			}

			List<ListItemData> zones = WindZones.ToList();
			// Items are matched by their display text, not by zone object. If nothing matches, the
			// method returns and the current highlight stays.
			ListItemData selected = zones.FirstOrDefault(n => n.DisplayValue.ToString() == zone);
			if (selected == null)
			{
				return;
			}

			// Every item is reset first, so at most one zone is highlighted after the selected one
			// is coloured.
			foreach (var i in zones)
			{
				i.BackgroundColor = Brushes.Transparent;
				i.ForegroundColor = Brushes.Black;
			}

			selected.BackgroundColor = BlueBrushBeam;
			selected.ForegroundColor = Brushes.White;

			// The list is assigned again and a change is raised so bound views redraw with the new
			// colours.
			WindZones = zones;
			RaisePropertyChanged(nameof(WindZones));
		}

		private void SetWallWindZone(EvlatraZoneResult windZone)
		{
			// Scaling by 0.1, rounding and dividing by 0.1 rounds the magnitude to the nearest 10.
			// For example, -123.4 becomes 12.34, then 12, then about 120. The sign is dropped, so
			// pressure and suction are both stored as positive values.
			this.Pressure = Math.Round(Math.Abs(windZone.Pressure) * 0.1, 0) / 0.1;
			this.Sucction = Math.Round(Math.Abs(windZone.Sucction) * 0.1, 0) / 0.1;
			// The zone name is stored even when the highlight steps below return early.
			WindLoad.WallWindZoneMark = windZone.Name;

			string zone = null;
			if (WallWindZones == null)
			{
				return;
			}
			zone = WindZonesHelper.GetZoneDisplayName(windZone);
			if (zone == null)
			{
				return;
			}

			List<ListItemData> zones = WallWindZones.ToList();
			ListItemData selected = zones.FirstOrDefault(n => n.DisplayValue.ToString() == zone);
			if (selected == null)
			{
				return;
			}

			foreach (var i in zones)
			{
				i.BackgroundColor = Brushes.Transparent;
				i.ForegroundColor = Brushes.Black;
			}

			selected.BackgroundColor = BlueBrushBeam;
			selected.ForegroundColor = Brushes.White;

			WallWindZones = zones;
			RaisePropertyChanged(nameof(WallWindZones));
		}

		/// <summary>
		/// Runs the eaves calculation.
		/// </summary>
		private ICheckResults RunEavesCalculation(object model, CancellationToken ct, IProgress<ProgressChangedEventArgs> progress)
		{
			var projItem = GetProjectItem();

			// The using block disposes the controller once Calculate returns or throws.
			// Cancellation and progress reports flow in through ct and progress.
			using (var purlinsController = new EavesController(ct, progress, projItem.WorkingDir))
			{
				// Only the fourth service is supplied, an EavesCheckService. The other three are
				// passed as null.
				purlinsController.SetServices(null, null, null, new EavesCheckService());
				return purlinsController.Calculate(model);
			}
		}

		private bool CanExecuteAction(ActionType action)
		{
			switch (action)
			{
				case ActionType.Calculate:
					// Calculation is offered only while the inputs have no validation errors.
					return !this.HasError;
				case ActionType.BriefReport:
					// The brief report is offered once check results exist. Without results, it
					// depends on the report's visibility not being Collapsed.
					if (this.CheckResults != null)
					{
						return true;
					}

					return this.BriefReportVisibility != System.Windows.Visibility.Collapsed;
				default:
					return true;
			}
		}

		private bool IsModuleEnabled(Modules module)
		{
			// Module TG is disabled unless IsMultispanExclusive is set. Every other module is
			// enabled.
			if (module == Modules.TG && !this.IsMultispanExclusive)
			{
				return false;
			}

			return true;
		}

		#region Events

		/// <summary>
		/// Gets whether the wall cladding type allows sandwich panels.
		/// </summary>
		private bool HasNonSandwichCladding()
		{
			// Returns true for every cladding type except No.
			return this.WallCladdingType != WallCladdingType.No;
		}

		/// <summary>
		/// Select zip file for import.
		/// </summary>
		private void BrowseForFile()
		{
			string file = FileFolderDialogHelper.OpenFileDialog(BuildFileDialogFilter(".zip"), null);
			// A null path from the dialog ends the import with nothing loaded.
			if (file == null)
			{
				return;
			}

			LoadSameSpanItem(file);
		}
		#endregion Events

		/// <summary>
		/// Creates the cladding drawing for the report.
		/// </summary>
		/// <returns>Cladding drawing.</returns>
		private UIElement CreateCladdingPanel()
		{
			FrameworkElement panel;
			if (this.WallCladdingType == WallCladdingType.No)
			{
				// With no wall cladding a placeholder view is drawn. Every other type uses the
				// suspended cladding image.
				panel = new NoCladdingView();
			}
			else
			{
				panel = new Views.Eaves.Image.SuspendedWallCladdingImage();
			}

			// The drawing binds to this view model, so it shows the current cladding values. The
			// 150 left margin offsets it within the report.
			panel.DataContext = this;
			panel.Margin = new Thickness(150, 0, 0, 0);
			return panel;
		}

		/// <summary>
		/// Gets filter for opening files.
		/// </summary>
		/// <param name="extensions">Extensions.</param>
		/// <returns>Filter.</returns>
		private string BuildFileDialogFilter(string extensions)
		{
			if (extensions.Length > 0)
			{
				return string.Format("{0} (*{1})|*{1}", Resources.Properties.Resources.PelvilorFile, extensions);
			}

			// a dot must be in beginning, separator ';'
			string extensionList = string.Empty;
			extensionList = extensionList.TrimEnd(';');

			return string.Format("{0} (*{1}|*{1}", Resources.Properties.Resources.PelvilorFile, extensionList);
		}

		private void GetPurlinSpacingBand(out int loadType, out int beamType)
		{
			// Sets loadType from eaves height bands, with beamType always 4. Heights up to 6 give
			// 1, up to 10 give 2, and anything higher gives 3. For example, a height of 8 gives
			// loadType 2.
			double value = this.EavesHeight;
			if (value <= 6)
			{
				loadType = 1;
				beamType = 4;
				return;
			}

			if (value <= 10)
			{
				loadType = 2;
				beamType = 4;
				return;
			}

			loadType = 3;
			beamType = 4;
		}

		/// <summary>
		/// Called when the module screen becomes active.
		/// </summary>
		private void OnTabActivated()
		{
			this.isActive = true;
			this.HasPlacementErrors = true;
			// The tab colour follows the linked data while the screen is active. OnTabDeactivated
			// resets it to white.
			this.TabPageContext.Color = this.linkData.GetLinkColor();

			// subscribe for changes
			this.eventSubscription = this.linkData.EventBus.Subscribe<SideRailsEavesBeamDataEvent>(this.OnEavesBeamDataChanged);

			// update project item and update hyperlink on it's page
			this.ProjectItem = this.eavesBeamProjectItem;
			this.UpdateTabContext();
		}

		/// <summary>
		/// Initializes wind zones.
		/// </summary>
		/// <param name="windType"><see cref="ViewState"/>.</param>
		/// <param name="windLoad"><see cref="WindLoad"/>.</param>
		public void InitializeWindZones(ViewState windType, WindLoad windLoad)
		{
			IList<EvlatraZoneResult> zoneResults = null;
			// SelectEvlatraPickModel throws for a null windLoad or for a view state other than roof,
			// eaves or wall wind.
			EvlatraPickModel pickModel = SelectEvlatraPickModel(windType, windLoad);
			if (windLoad != null)
			{
				switch (pickModel)
				{
					case EvlatraPickModel.Longitudinal:
						// Wall views read the wall wind lists, and roof and eaves views read the
						// general lists. The pick model chooses between the longitudinal and cross
						// direction.
						zoneResults = windType == ViewState.WindWall ? windLoad.Evlatra.LongitudinalWallWind : windLoad.Evlatra.LongitudinalWind;
						break;
					case EvlatraPickModel.Transverse:
						zoneResults = windType == ViewState.WindWall ? windLoad.Evlatra.CrossWallWind : windLoad.Evlatra.CrossWind;
						break;
					default:
						throw new ArgumentOutOfRangeException(nameof(windLoad));
				}
			}

			IEnumerable<ListItemData> zones = WindZonesHelper.GetWindZonesForPresentation(zoneResults);
			// Wall zones fill WallWindZones. Roof and eaves zones fill WindZones.
			if (windType == ViewState.WindWall)
			{
				WallWindZones = zones;
				return;
			}

			WindZones = zones;
		}

		private EvlatraPickModel SelectEvlatraPickModel(ViewState viewState, WindLoad windLoad)
		{
			if (windLoad != null)
			{
				// Roof and eaves views share one pick setting, and the wall view has its own.
				switch (viewState)
				{
					case ViewState.WindRoof:
					case ViewState.EavesWind:
						return windLoad.Evlatra.EvlatraPick;
					case ViewState.WindWall:
						return windLoad.Evlatra.EvlatraPickWall;
				}
			}

			throw new ArgumentOutOfRangeException(nameof(viewState));
		}

		/// <summary>
		/// Called when the module screen becomes inactive.
		/// </summary>
		private void OnTabDeactivated()
		{
			this.HasPlacementErrors = false;
			this.TabPageContext.Color = System.Windows.Media.Colors.White;

			// unsubscribe
			this.linkData.EventBus.Unsubscribe(this.eventSubscription);
		}

		/// <summary>
		/// Handles module action.
		/// </summary>
		/// <param name="action"><see cref="ActionType"/>.</param>
		private void ExecuteAction(ActionType action)
		{
			switch (action)
			{
				case ActionType.Calculate:
					this.OnCalculate(null);
					break;
				case ActionType.Cancel:
					// The null check means Cancel does nothing when no token source exists.
					this.cancellationTokenSource?.Cancel();
					break;
				case ActionType.BriefReport:
					this.GenerateReport();
					break;
				case ActionType.SandwichPanel:
					this.EditSandwichPanel();
					break;
				case ActionType.FireResistance:
					this.EditFireResistance();
					break;
				case ActionType.SnowLoad:
				// Both snow load actions open the same dialog, and the action is passed on so the
				// dialog can tell them apart.
				case ActionType.SnowLoadBasic:
					this.ShowSnowLoadDialog(action);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Recomputed from FireResistanceData on every read.
		/// </summary>
		public string FireResistanceInfo => FireResistanceHelper.FireResistanceInfo(this.FireResistanceData);

		/// <summary>
		/// Shows the fire resistance dialog.
		/// </summary>
		private void EditFireResistance()
		{
			var dlgService = ServiceLocator.GetInstance<IDialogService>();

			// disable errors validation
			DisableErrorsValidation();

			var fireResistanceData = this.FireResistanceData;

			var result = dlgService.ShowFireResistanceDialog(fireResistanceData, this.PurlinStability, this.CountryCode, false);
			// A null result keeps the previous fire resistance data and writes no log entry.
			if (result != null)
			{
				this.FireResistanceData = result;

				// Logging
				var logInformation = new CLogEventInformation()
				{
					EventAction = "FireResistanceDialog",
					EventLabel = this.WallCladdingType.ToString(),
					StabilityRestriction = this.model.PurlinStability,
					FireResistanceType = this.FireResistanceData?.FireResistanceType,
					FireResistanceMethod = this.FireResistanceData?.FireResistanceMethod,
				};

				this.LogEventInformationC(logInformation);
			}

			// enable errors validation
			EnableErrorsValidation();
		}

		public IEnumerable<ListItemData> PurlinStabilityItems
		{
			get
			{
				// The list is built on the first read and reused while cachedListItems stays
				// non-null, so later changes to country or fire data only show once the cache is
				// cleared.
				if (cachedListItems == null)
				{
					BuildPurlinStabilityItems();
				}

				return cachedListItems;
			}
		}

		/// <summary>
		/// Fills drop down lists for purlin stability.
		/// </summary>
		private void BuildPurlinStabilityItems()
		{
			cachedListItems = new List<ListItemData>();
			// These countries, or the NBCPurlin command-line argument, get two extra sandwich
			// panel options on top of the restrained and non-restrained choices.
			if (this.CountryCode == CountryCode.CN || CountryCode == CountryCode.Korea || this.CountryCode == CountryCode.SriLanka || this.CountryCode == CountryCode.Jordan || CommandLineArgs.Contains(Pelvilor.CX.ApplicationConstants.NBCPurlin))
			{
				cachedListItems.Add(new ListItemData()
				{
					DisplayValue = Resources.Properties.Resources.Restrained,
					ToolTip = Resources.Properties.Resources.VS_PurlinStabilityRestrainedTT,
					Value = StabilityRestriction.Restrained,
				});

				// NonRestrained is disabled for glass fibre fire protection
				var restrainedFire = true;
				// With the NBCPurlin argument, fire protection never disables options. Otherwise,
				// only an active fire resistance type using the glass fibre method disables them.
				// For example, a fire resistance type other than None with the GlassFibre method
				// sets restrainedFire to false.
				if (!CommandLineArgs.Contains(Pelvilor.CX.ApplicationConstants.NBCPurlin))
				{
					if (this.FireResistanceData != null)
					{
						if (this.FireResistanceData.FireResistanceType != FireResistanceType.None)
						{
							if (this.FireResistanceData.FireResistanceMethod == FireResistanceMethod.GlassFibre)
							{
								restrainedFire = false;
							}
						}
					}
				}

				cachedListItems.Add(new ListItemData()
				{
					DisplayValue = Resources.Properties.Resources.NonRestrained,
					ToolTip = Resources.Properties.Resources.VS_PurlinStabilityNonRestrainedTT,
					Value = StabilityRestriction.NonRestrained,
					IsEnabled = restrainedFire,
				});
				// The sandwich panel options follow the same fire rule as NonRestrained.
				// Restrained stays enabled in every case.
				cachedListItems.Add(new ListItemData()
				{
					DisplayValue = Resources.Properties.Resources.SP_PanelsPUR_PIR,
					ToolTip = Resources.Properties.Resources.SP_PanelsPUR_PIRTT,
					Value = StabilityRestriction.NonRestrainedSW2,
					IsEnabled = restrainedFire,
				});
				cachedListItems.Add(new ListItemData()
				{
					DisplayValue = Resources.Properties.Resources.SP_PanelsMV,
					ToolTip = Resources.Properties.Resources.SP_PanelsMVTT,
					Value = StabilityRestriction.NonRestrainedSW3,
					IsEnabled = restrainedFire,
				});
			}
			else
			{
				cachedListItems.Add(new ListItemData()
				{
					DisplayValue = Resources.Properties.Resources.Restrained,
					ToolTip = Resources.Properties.Resources.VS_PurlinStabilityRestrainedTT,
					Value = StabilityRestriction.Restrained,
				});

				// NonRestrained is disabled for glass fibre fire protection
				var restrainedFire = true;
				// Same fire rule as the branch above.
				if (!CommandLineArgs.Contains(Pelvilor.CX.ApplicationConstants.NBCPurlin))
				{
					if (this.FireResistanceData != null)
					{
						if (this.FireResistanceData.FireResistanceType != FireResistanceType.None)
						{
							if (this.FireResistanceData.FireResistanceMethod == FireResistanceMethod.GlassFibre)
							{
								restrainedFire = false;
							}
						}
					}
				}

				cachedListItems.Add(new ListItemData()
				{
					DisplayValue = Resources.Properties.Resources.NonRestrained,
					ToolTip = Resources.Properties.Resources.VS_PurlinStabilityNonRestrainedTT,
					Value = StabilityRestriction.NonRestrained,
					IsEnabled = restrainedFire,
				});
			}
		}

		/// <summary>
		/// Takes user data from the model and shows the brief report.
		/// </summary>
		private void GenerateReport()
		{
			string mainTabsHref = Path.Combine(this.GetProjectItem().WorkingDir, Resources.Properties.Resources.MainTabsFile);
			EavesPurlinReport downloadHelper = new EavesPurlinReport(mainTabsHref, this.GetReportCulture());
			// The inner bay result goes through an as-cast, so it is null if that result is not a
			// ProfileResult.
			var profileResult = this.GetDesignViewModel().GetBayResult(BayType.Inner) as ProfileResult;
			IProjectItem projItem = GetProjectItem();
			EavesData model = this.GetModel();
			var userInfo = projItem.GetUserInfo();
			var projectInfo = projItem.GetProjectInfo(ProjectController);
			// Critical combinations and load cases are both derived from the same model snapshot
			// used to build the report.
			var combinations = EavesController.GetCriticalCombinations(model);
			var loadCases = GetTypeOfLoadCases(true, model);
			// A new cladding drawing is created for each report from the current cladding type.
			var result = downloadHelper.BuildReport(model, loadCases, combinations, userInfo, projItem.Info, projectInfo, this.CheckResults, profileResult, this.CreateCladdingPanel());
			CLogEventInformation logInformation = new CLogEventInformation() { EventAction = Resources.Properties.Resources.MainTabsFile, EventLabel = this.WallCladdingType.ToString(), StabilityRestriction = model.PurlinStability, FireResistanceType = model.FireResistanceData?.FireResistanceType, FireResistanceMethod = model.FireResistanceData?.FireResistanceMethod, ExtendedInput = model.IsExtendedInput };
			this.LogEventInformationC(logInformation);
			// The report date is derived from the project and user info, and the report commands
			// come from the report helper.
			this.ShowReport(result, GetDateTimeForProject(projItem, userInfo, projectInfo), downloadHelper.GetReportCommands);
		}

		/// <summary>
		/// Gets error message for eaves struts.
		/// </summary>
		/// <returns>Error message.</returns>
		private string GetStrutCountError()
		{
			// Struts.Nil is the only value reported as an error. Every other value returns an
			// empty string.
			if (this.Struts == Struts.Nil)
			{
				return Resources.Properties.Resources.SR_InvalidStrutCount;
			}

			return string.Empty;
		}
	}
}
