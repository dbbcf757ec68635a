/*
 * Keeps an eaves purlin module's bindable inputs in step with an EavesData model: GetModel copies
 * the properties into the model and SetModel copies them back out. CombinationSettings and Options
 * open dialogs and, when the user accepts, write the edited values back and clear CheckResults and
 * Systemization until SetResults supplies new results. OnOpened fixes up a deflection limit, links
 * the online module, applies referenced wind data and rebuilds the snow load cases.
 * GetTypeOfLoadCases picks the offered load case types from the country code and the snow flags,
 * and ValidateProperty checks three inputs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Instances;
using Pelvilor.CalcController;
using Pelvilor.Common;
using Pelvilor.Common.Events;
using Pelvilor.Common.Tabs;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.Purlins.Project;
using Pelvilor.Purlins.Views;
using Pelvilor.Resources.Properties;

namespace Pelvilor.Purlins.ViewModels
{
	public partial class EavesViewModel : ModuleViewModel<EavesData>, INotifyDataErrorInfo, ITabEventHandler
	{
		/// <summary>
		/// Calls GetModel first, so the model fields read below hold the current property values
		/// rather than stale ones. The current combinations are passed to the dialog under the Roof
		/// key.
		/// </summary>
		public override void CombinationSettings()
		{
			EavesData model = GetModel();
			IDictionary<CombinationStructure, CombinationsAndLoadCases> combinationsAndLoadCases = new Dictionary<CombinationStructure, CombinationsAndLoadCases>();
			IDialogService instance = ServiceLocator.GetInstance<IDialogService>();
			combinationsAndLoadCases.Add(CombinationStructure.Roof, CombinationsAndLoadCases);
			double altitude = model.SnowData.Altitude;
			CalcController.Combinations.LoadCaseSettings loadCaseSettings = new CalcController.Combinations.LoadCaseSettings
			{
				Altitude = SnowData.Altitude,
				OneRoofBuilding_SK = model.CombinationsAndLoadCases.OneRoofBuilding_SK,
				Psi1AndPsi2_SK = model.CombinationsAndLoadCases.Psi1AndPsi2_SK,
				DeflectionDirection = DeflectionDirection.Downwards,
				CombinationStructure = CombinationStructure.Roof
			};
			// Passing false selects the full list of load case types, so every snow and accident
			// case is offered whatever the altitude or snow flags.
			IList<TypeOfLoadCase> typesOfLoadCases = GetTypeOfLoadCases(false, model);
			// The dialog edits loadCaseSettings through ref. Its values are copied back only when
			// it returns true; on cancel nothing here changes and the existing results stay
			// visible.
			if (instance.ShowCombinationDialog(model.CountryCode, Resources.Properties.Resources.COMMON_Eaves_purlin_label, ref loadCaseSettings, typesOfLoadCases, combinationsAndLoadCases, CombinationStructure.Roof, null))
			{
				SnowData.Altitude = altitude;
				Systemization = Visibility.Collapsed;
				// Accepted settings invalidate earlier results, so they are cleared and the
				// systemization view is hidden until SetResults runs again.
				CheckResults = null;
				SnowData.Altitude = loadCaseSettings.Altitude;
				model.CombinationsAndLoadCases.OneRoofBuilding_SK = loadCaseSettings.OneRoofBuilding_SK;
				model.CombinationsAndLoadCases.Psi1AndPsi2_SK = loadCaseSettings.Psi1AndPsi2_SK;
				RaisePropertyChanged("Altitude");
			}
		}

		/// <summary>
		/// Returns the notice text only when user combinations are switched on; a null
		/// CombinationsAndLoadCases gives an empty string instead of throwing.
		/// </summary>
		public string UserCombinationUsed
		{
			get
			{
				if (CombinationsAndLoadCases == null)
				{
					return string.Empty;
				}
				if (CombinationsAndLoadCases.UserCombinations)
				{
					return Resources.Properties.Resources.COMBI_UserCombinationUsed;
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Builds the list in a fixed order: base loads, eaves cases, snow, accidents, then the
		/// four closing entries. For CZ without forSGU that is 11 entries with no snow types; for
		/// SK without forSGU it is 13, including SnowA1, SnowB and both accident situations. With
		/// forSGU and an altitude of 800 only SnowA1 is added, and at 1200 only SnowB.
		/// </summary>
		private static IList<TypeOfLoadCase> GetTypeOfLoadCases(bool forSGU, EavesData model)
		{
			IList<TypeOfLoadCase> workwithList = new List<TypeOfLoadCase>
			{
				TypeOfLoadCase.SelfWeight,
				TypeOfLoadCase.Claffing,
				TypeOfLoadCase.RoofSandwichPanels,
				TypeOfLoadCase.RoofLoad
			};
			// CZ gets the extra EavesClaffing case here and skips every snow type below.
			if (model.CountryCode == CountryCode.CZ)
			{
				workwithList.Add(TypeOfLoadCase.EavesClaffing);
			}
			workwithList.Add(TypeOfLoadCase.Eaves);
			if (model.CountryCode != CountryCode.CZ)
			{
				if (forSGU)
				{
					if (model.SnowData.Altitude < 1000.0)
					{
						workwithList.Add(TypeOfLoadCase.SnowA1);
					}
					else
					{
						workwithList.Add(TypeOfLoadCase.SnowB);
					}
				}
				else
				{
					workwithList.Add(TypeOfLoadCase.SnowA1);
					workwithList.Add(TypeOfLoadCase.SnowB);
				}
			}
			// With forSGU, accident cases depend on the snow load flags, and Accident2Situation
			// also needs SK. Without it, Accident1Situation is always added and Accident2Situation
			// only for SK.
			if (forSGU)
			{
				if (model.IsSnowLoadAcc1)
				{
					workwithList.Add(TypeOfLoadCase.Accident1Situation);
				}
				if (model.IsSnowLoadAcc2 && model.CountryCode == CountryCode.SK)
				{
					workwithList.Add(TypeOfLoadCase.Accident2Situation);
				}
			}
			else
			{
				workwithList.Add(TypeOfLoadCase.Accident1Situation);
				if (model.CountryCode == CountryCode.SK)
				{
					workwithList.Add(TypeOfLoadCase.Accident2Situation);
				}
			}
			workwithList.Add(TypeOfLoadCase.Dead);
			workwithList.Add(TypeOfLoadCase.GBaseCombi);
			workwithList.Add(TypeOfLoadCase.MaxQsUpperLower);
			workwithList.Add(TypeOfLoadCase.BiU);
			return workwithList;
		}

		/// <summary>
		/// Error reporting for data binding is handed to the validator.
		/// </summary>
		IEnumerable INotifyDataErrorInfo.GetErrors(string propertyName)
		{
			return validator.GetErrors(propertyName);
		}

		bool INotifyDataErrorInfo.HasErrors => validator.HasErrors();

		/// <summary>
		/// Creates the model on first use and afterwards reuses the same instance, overwriting each
		/// listed field from the current property values. Version is set to 3 on every call,
		/// whatever the model held before.
		/// </summary>
		public override EavesData GetModel()
		{
			if (model == null)
			{
				model = new EavesData();
			}
			model.Version = 3;
			model.CountryCode = GetCountryCode();
			model.Centres = Centres;
			model.CladdingWeight = CladdingWeight;
			model.BeamLength = BeamLength;
			model.ReferencedSameSpan = ReferencedSameSpan;
			model.ReferencedSameSpanPath = ReferencedSameSpanPath;
			// The roof load is converted through its own view model's GetModel instead of being
			// stored as a view model.
			model.RoofLoad = RoofLoad.GetModel();
			model.VerticalDeflectionLimit = VerticalDeflectionLimit;
			model.VerticalDeflectionLimit2 = VerticalDeflectionLimit2;
			model.Struts = Struts;
			model.ReferencedWindData = ReferencedWindData;
			model.IsGutter = IsGutter;
			model.GutterWidth = GutterWidth;
			model.GutterHeight = GutterHeight;
			model.GutterSelfWeight = GutterSelfWeight;
			model.CladdingType = CladdingType;
			model.EavesLiningHeight = EavesLiningHeight;
			model.DistanceToSideRails = DistanceToSideRails;
			model.EavesLiningWeight = EavesLiningWeight;
			model.WindPressure = WindPressure;
			model.WindUplift = WindUplift;
			model.RoofAngle = RoofAngle;
			model.WallLoadingHeight = WallLoadingHeight;
			model.PurlinStability = PurlinStability;
			model.SandwichPanelDataPUR = SandwichPanelDataPUR;
			model.SandwichPanelDataMW = SandwichPanelDataMW;
			model.ProjectNote = ProjectNote;
			model.FireResistanceData = FireResistanceData;
			model.SnowData = SnowData;
			model.IsExtendedInput = IsExtendedInput;
			model.SnowLoadAcc1 = SnowLoadAcc1;
			model.IsSnowLoadAcc1 = IsSnowLoadAcc1;
			model.SnowLoadAcc2 = SnowLoadAcc2;
			model.IsSnowLoadAcc2 = IsSnowLoadAcc2;
			model.IsSnowDrifts = IsSnowDrifts;
			model.SnowDrifts = SnowDrifts;
			model.IsSnowDriftsAcc1 = IsSnowDriftsAcc1;
			model.SnowDriftsAcc1 = SnowDriftsAcc1;
			model.IsSnowDriftsAcc2 = IsSnowDriftsAcc2;
			model.SnowDriftsAcc2 = SnowDriftsAcc2;
			model.CombinationsAndLoadCases = CombinationsAndLoadCases;
			model.CalculationSettings = CalculationSettings;
			return model;
		}

		/// <summary>
		/// Only online module link events are handled; any other argument is ignored.
		/// </summary>
		public void OnEvent(object arg)
		{
			if (arg is OnlineModuleLinkEventArgs eArgs)
			{
				HandleOnlineModuleLink(eArgs);
			}
		}

		/// <summary>
		/// A null argument throws before any property changes. The country code is set first,
		/// before the other properties are assigned, and Version is not read back.
		/// </summary>
		public override void SetModel(EavesData value)
		{
			model = value ?? throw new ArgumentNullException("value");
			SetCountryCode(model.CountryCode);
			Centres = model.Centres;
			CladdingWeight = model.CladdingWeight;
			BeamLength = model.BeamLength;
			ReferencedSameSpan = model.ReferencedSameSpan;
			ReferencedSameSpanPath = model.ReferencedSameSpanPath;
			// Reuses the existing roof load view model when there is one; otherwise one is created
			// for the model's country, so the roof load's data is loaded in either case.
			LoadViewModel roofLoad = RoofLoad;
			if (roofLoad == null)
			{
				roofLoad = LoadViewModel.CreateForCountry(value.CountryCode);
				RoofLoad = roofLoad;
			}
			roofLoad.SetModel(value.RoofLoad);
			VerticalDeflectionLimit = model.VerticalDeflectionLimit;
			VerticalDeflectionLimit2 = model.VerticalDeflectionLimit2;
			Struts = model.Struts;
			ReferencedWindData = model.ReferencedWindData;
			IsGutter = model.IsGutter;
			GutterWidth = model.GutterWidth;
			GutterHeight = model.GutterHeight;
			GutterSelfWeight = model.GutterSelfWeight;
			CladdingType = model.CladdingType;
			EavesLiningHeight = model.EavesLiningHeight;
			DistanceToSideRails = model.DistanceToSideRails;
			EavesLiningWeight = model.EavesLiningWeight;
			WindPressure = model.WindPressure;
			WindUplift = model.WindUplift;
			RoofAngle = model.RoofAngle;
			WallLoadingHeight = model.WallLoadingHeight;
			PurlinStability = model.PurlinStability;
			SandwichPanelDataPUR = model.SandwichPanelDataPUR;
			SandwichPanelDataMW = model.SandwichPanelDataMW;
			ProjectNote = model.ProjectNote;
			FireResistanceData = model.FireResistanceData;
			SnowData = model.SnowData;
			IsExtendedInput = model.IsExtendedInput;
			SnowLoadAcc1 = model.SnowLoadAcc1;
			IsSnowLoadAcc1 = model.IsSnowLoadAcc1;
			SnowLoadAcc2 = model.SnowLoadAcc2;
			IsSnowLoadAcc2 = model.IsSnowLoadAcc2;
			IsSnowDrifts = model.IsSnowDrifts;
			SnowDrifts = model.SnowDrifts;
			IsSnowDriftsAcc1 = model.IsSnowDriftsAcc1;
			SnowDriftsAcc1 = model.SnowDriftsAcc1;
			IsSnowDriftsAcc2 = model.IsSnowDriftsAcc2;
			SnowDriftsAcc2 = model.SnowDriftsAcc2;
			CombinationsAndLoadCases = model.CombinationsAndLoadCases;
			CalculationSettings = model.CalculationSettings;
		}

		/// <summary>
		/// Returns the backing field directly, so it is null after an invalidation until SetResults
		/// runs.
		/// </summary>
		public override ICheckResults GetResults()
		{
			return checkResults;
		}

		/// <summary>
		/// The options command is enabled only when the program was started with the
		/// hiddenConfigurationMenu argument.
		/// </summary>
		public override bool CanOptions()
		{
			return CommandLineArgs.Contains("hiddenConfigurationMenu");
		}

		public override void Options()
		{
			base.Options();
			// Falls back to default settings so the values copied below are never read from null.
			if (CalculationSettings == null)
			{
				CalculationSettings = EavesCalculationSettings.Default;
			}
			EavesSettingsModel eavesOptions = new EavesSettingsModel(CalculationSettings);
			eavesOptions.Distorsion = CalculationSettings.Distorsion;
			eavesOptions.StiffForDefl = CalculationSettings.StiffForDefl;
			eavesOptions.SimpleButtBeam = CalculationSettings.SimpleButtBeam;
			eavesOptions.C1 = CalculationSettings.C1i;
			eavesOptions.C2 = CalculationSettings.C2i;
			eavesOptions.C3 = CalculationSettings.C3i;
			eavesOptions.AlphaZg = CalculationSettings.AlphaZg;
			eavesOptions.CheckedConditions = CalculationSettings.CheckedConditions;
			// The eight settings are copied into a separate settings model, so cancelling the
			// dialog leaves CalculationSettings untouched.
			EavesSettingsModel eavesOptions2 = eavesOptions;
			DialogWindow dialogWindow = new DialogWindow(isScalable: false)
			{
				Title = Resources.Properties.Resources.MenuOptions.Replace("##", string.Empty),
				Button = MessageBoxButton.OKCancel,
				Content = new EavesOptionsView
				{
					DataContext = eavesOptions2
				}
			};
			// ShowDialog returns a nullable bool; a null result is treated like Cancel.
			if (dialogWindow.ShowDialog() ?? false)
			{
				CalculationSettings.Distorsion = eavesOptions2.Distorsion;
				CalculationSettings.StiffForDefl = eavesOptions2.StiffForDefl;
				CalculationSettings.SimpleButtBeam = eavesOptions2.SimpleButtBeam;
				CalculationSettings.C1i = eavesOptions2.C1;
				CalculationSettings.C2i = eavesOptions2.C2;
				CalculationSettings.C3i = eavesOptions2.C3;
				CalculationSettings.AlphaZg = eavesOptions2.AlphaZg;
				CalculationSettings.CheckedConditions = eavesOptions2.CheckedConditions;
				// Changed calculation options make earlier results invalid, the same way accepted
				// combination settings do.
				CheckResults = null;
				Systemization = Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Counterpart to the invalidations above: storing results shows the systemization view
		/// again.
		/// </summary>
		public override void SetResults(ICheckResults results)
		{
			CheckResults = results;
			Systemization = Visibility.Visible;
		}

		/// <summary>
		/// While the module is active the existing project item is returned; otherwise a new
		/// EavesPurlin item is created with project version 1.
		/// </summary>
		protected override ProjectItemBase CreateProjectItem()
		{
			if (isActive)
			{
				return eavesBeamProjectItem;
			}
			PurlinsProjectItem projectItem = new PurlinsProjectItem(Modules.EavesPurlin);
			projectItem.Info = new ProjectInfo
			{
				Module = Modules.EavesPurlin.ToString(),
				ProjectVersion = 1
			};
			return projectItem;
		}

		protected override void OnModuleTabPageCreated(IModuleTabPageContext ctx)
		{
			ctx.HelpTopic = HelpTopics.EavesBeamTopic;
		}

		protected override void OnOpened()
		{
			base.OnOpened();
			// Raises a limit below 10 to 10, so 5 becomes 10, while 10 or more is kept.
			if (VerticalDeflectionLimit2 < 10.0)
			{
				VerticalDeflectionLimit2 = 10.0;
			}
			if (isActive)
			{
				LinkOnlineModule();
			}
			// Wind zone results are applied for both the roof and the wall view. The angle is
			// stored in degrees in the wind data and converted to radians here, so 30 becomes
			// about 0.5236.
			if (ReferencedWindData != null)
			{
				ViewStates.Add(ViewState.WindRoof, ReferencedWindData);
				ApplyWindZoneResult(ViewState.WindRoof, ReferencedWindData);
				ViewStates.Add(ViewState.WindWall, ReferencedWindData);
				ApplyWindZoneResult(ViewState.WindWall, ReferencedWindData);
				RoofAngle = ReferencedWindData.AngleAlpha / 180.0 * Math.PI;
			}
			// The snow load cases and both accident snow loads are rebuilt after the wind data and
			// roof angle have been applied.
			RebuildSnowLoadCases();
			UpdateSnowLoadAcc1();
			UpdateSnowLoadAcc2();
			// Makes the view re-read the notice text, since CombinationsAndLoadCases may have been
			// replaced while the module was closed.
			RaisePropertyChanged("UserCombinationUsed");
		}

		/// <summary>
		/// Registers one action per property name and hands propertyName to
		/// TriggerActionOnProperty. The actions report through the captured errorMessage and
		/// presence locals, and an empty message means no error, giving null.
		/// </summary>
		protected override PropertyError ValidateProperty(string propertyName, int index = -1)
		{
			bool presence = false;
			string errorMessage = string.Empty;
			Validator.GetEmpty().AddAction("Struts", delegate
			{
				// Accepts values from 0 to 2 after the cast, so 3 or any negative value is an
				// error.
				if (Struts < 0 || (int)Struts > 2)
				{
					errorMessage = Resources.Strings.SV;
					presence = true;
				}
			}).AddAction("RoofLoad", delegate
			{
				// A negative dead load is an error, and a missing roof load gets a fixed message.
				if (RoofLoad != null)
				{
					if (RoofLoad.DeadLoad < 0.0)
					{
						errorMessage = Resources.Strings.OON;
						presence = true;
					}
				}
				else
				{
					errorMessage = "SWR load has incorrect values";
					presence = true;
				}
			})
				.AddAction("VerticalDeflStructDeflLimit", delegate
				{
					// The range is inclusive at both ends: 1 and 1000 pass, while 0.5 and 1000.5
					// fail.
					if (VerticalDeflectionLimit < 1.0 || VerticalDeflectionLimit > 1000.0)
					{
						errorMessage = Resources.Strings.NDLI;
						presence = true;
					}
				})
				.TriggerActionOnProperty(propertyName);
			if (string.IsNullOrEmpty(errorMessage))
			{
				return null;
			}
			return new PropertyError
			{
				PropertyName = propertyName,
				Error = errorMessage,
				PresentInList = presence
			};
		}
	}
}
