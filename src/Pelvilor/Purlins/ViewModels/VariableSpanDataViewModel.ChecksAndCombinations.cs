/*
 * Part of the variable-span purlin view model that runs bay checks, edits load combinations and
 * exposes snow-scene and visibility state to the view. The validation methods all write the shared
 * ResultsErrorMessage, so whichever runs last decides what is shown. CombinationSettings feeds the
 * country-specific list from GetLoadCaseTypes into the combination dialog. It writes results back
 * to the model only when the dialog is confirmed. The snow scene properties are built lazily on
 * first read and cached in fields until replaced.
 */
using Instances;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Combinations;
using Pelvilor.CalcController.Purlins;
using Pelvilor.ClimaLoads.Services;
using Pelvilor.Common;
using Pelvilor.Common.Scene;
using Pelvilor.Common.Tabs;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Snow;
using Pelvilor.DataModel.Wind;
using Pelvilor.Resources.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Pelvilor.Purlins.ViewModels
{
	using Resources = Pelvilor.Resources.Properties.Resources;

	public sealed partial class VariableSpanDataViewModel : ModuleViewModel<VariableSpanData>
	{
		private void ShowTotalBeamWeight()
		{
			// The weight is computed only when every bay has a profile; otherwise WeightOfBeam
			// keeps its previous text.
			VariableSpanData model = GetModel();
			if (!model.Bays.Any((VariableSpan x) => x.Profile is null))
			{
				double totalWeight = VariableSpanDataTools.GetWeightOfBays(model).Sum((Tuple<string, double> x) => x.Item2);
				// The per-bay weights are summed and rounded to one decimal, so a total of 123.46
				// is shown as 123.5.
				WeightOfBeam = string.Format(Resources.VS_TotalBeamWeight, Math.Round(totalWeight, 1));
			}
		}

		private void ProcessOverlaps()
		{
			VariableSpanData model = GetModel();
			// Every branch hands its bay list to UpdateOverlaps through this single delegate.
			Action<IList<VariableSpan>> action = UpdateOverlaps;
			// Standard and ModifStandard derive overlaps from the model, while UserInput passes the
			// bays as entered. Any other enum value throws.
			switch (model.OverlapsType)
			{
				case OverlapsType.Standard:
					action(VariableSpanDataTools.GetStandardOverlaps(model));
					break;
				case OverlapsType.ModifStandard:
					action(VariableSpanDataTools.GetModifStandardOverlaps(model));
					break;
				case OverlapsType.UserInput:
					action(model.Bays);
					break;
				default:
					throw new ArgumentOutOfRangeException("OverlapsType");
			}
		}

		private void UpdateStruts()
		{
			VariableSpanData model = GetModel();
			// Struts are copied only when every bay already has a strut count.
			if (!model.Bays.Any((VariableSpan x) => (int?)x.Struts is null))
			{
				IList<VariableSpan> numberOfStruts = VariableSpanDataTools.GetNumberOfStruts(model);
				int i = 0;
				while (i < numberOfStruts.Count)
				{
					VariableSpan variableSpan = numberOfStruts[i];
					// Each returned span's Index selects the span view model to update, so Index
					// must be a valid position in spanViewModels.
					spanViewModels[variableSpan.Index].Struts = variableSpan.Struts;
					i++;
				}
			}
		}

		private void ValidateBayLengths()
		{
			VariableSpanData model = GetModel();
			// In batch mode all bay-length checks are skipped and the error is cleared.
			if (!CommandLineArgs.Contains("-batch"))
			{
				// The checks run in order and the first failure sets its message and stops. The
				// message is cleared only when all checks pass.
				if (!VariableSpanDataTools.ValidateBayLengths(model))
				{
					ResultsErrorMessage = Resources.VS_BayLengthValidationMessage;
					return;
				}
				if (!VariableSpanDataTools.ValidateBayLengths2(model))
				{
					ResultsErrorMessage = Resources.VS_BayLengthValidationMessage2;
					return;
				}
				VariableSpanDataValidation variableSpanDataValidation = VariableSpanDataTools.ValidateBayMinLengths(model);
				// Only the inner minimum-length result gets its own message; any other non-Ok
				// result uses the outer message.
				if (variableSpanDataValidation == VariableSpanDataValidation.BayMinLengthInnerProblem)
				{
					ResultsErrorMessage = Resources.VS_BayMinLengthInnerValidationMessage;
				}
				else if (variableSpanDataValidation != VariableSpanDataValidation.Ok)
				{
					ResultsErrorMessage = Resources.VS_BayMinLengthOuterValidationMessage;
				}
				else
				{
					ResultsErrorMessage = null;
				}
			}
			else
			{
				ResultsErrorMessage = null;
			}
		}

		private void ValidateNumberOfProfiles()
		{
			VariableSpanData model = GetModel();
			// With any profile missing, the check is skipped and ResultsErrorMessage keeps
			// whatever a previous check set.
			if (model.Bays.Any((VariableSpan x) => x.Profile is null))
			{
				return;
			}
			object result;
			if (!VariableSpanDataTools.ValidateNumberOfProfiles(model, out result))
			{
				ResultsErrorMessage = Resources.VS_ExceededMaxNumberOfProfiles;
			}
			else
			{
				ResultsErrorMessage = null;
			}
		}

		private void ValidateRoofAngle()
		{
			if (!VariableSpanDataTools.ValidateRoofAngle(GetModel()))
			{
				ResultsErrorMessage = Resources.VS_RoofAngleValidationMessage;
			}
			else
			{
				ResultsErrorMessage = null;
			}
		}

		protected override void OnModuleTabPageCreated(IModuleTabPageContext ctx)
		{
            // The help topic is the model type's name, "VariableSpanData".
            ctx.HelpTopic = typeof(VariableSpanData).Name;
		}

		public override CombinationsAndLoadCases GetCombinationData()
		{
			return CombinationsAndLoadCases;
		}

		public override void CombinationSettings()
		{
			VariableSpanData model = GetModel();
			IDictionary<CombinationStructure, CombinationsAndLoadCases> combinationsByStructure = new Dictionary<CombinationStructure, CombinationsAndLoadCases>();
			IDialogService instance = ServiceLocator.GetInstance<IDialogService>();
			// Only the roof structure is offered to the dialog, backed by this view model's
			// CombinationsAndLoadCases.
			combinationsByStructure.Add(CombinationStructure.Roof, CombinationsAndLoadCases);
			// The model's altitude is captured before the dialog opens and is written back to
			// SnowData after it is confirmed.
			double altitude = model.SnowData.Altitude;
			LoadCaseSettings loadCaseSettings = new LoadCaseSettings
			{
				Altitude = SnowData.Altitude,
				OneRoofBuilding_SK = model.CombinationsAndLoadCases.OneRoofBuilding_SK,
				Psi1AndPsi2_SK = model.CombinationsAndLoadCases.Psi1AndPsi2_SK,
				DeflectionDirection = DeflectionDirection.Vertical,
				CombinationStructure = CombinationStructure.Roof
			};
			// Passing false takes the non-snow-module branch, which adds both SN1 and SN2 and
			// always adds SAd1.
			IList<TypeOfLoadCase> availableTypeOfLoads = GetLoadCaseTypes(false, model);
			CountryCode countryCode = model.CountryCode;
			string tabName = Resources.tabName_CombinationsAccSnow;
			IList<TypeOfLoadCase> availableTypeOfLoads2 = availableTypeOfLoads;
			IDictionary<CombinationStructure, CombinationsAndLoadCases> dictionaryCombinationData = combinationsByStructure;
			CombinationStructure? combinationStructure = CombinationStructure.Roof;
			// When one-roof-building editing is cancelled, user-defined accidental combinations
			// are removed from the data passed in.
			Action<CombinationsAndLoadCases> oneRoofBuildingEditingCancelled = delegate(CombinationsAndLoadCases c)
			{
				RemoveAccidentalCombinations(c);
			};
			// If the dialog returns false, the method exits before any settings here are written
			// back.
			if (!instance.ShowCombinationDialog(countryCode, tabName, ref loadCaseSettings, availableTypeOfLoads2, dictionaryCombinationData, combinationStructure, oneRoofBuildingEditingCancelled))
			{
				return;
			}
			SnowData.Altitude = altitude;
			// Confirming the dialog clears cached check results and notifies the combination
			// properties before the dialog's altitude and SK flags are copied into the model.
			checkResults = null;
			base.RaisePropertyChanged("CombinationsAndLoadCases");
			base.RaisePropertyChanged("CombinationsAndLoadCasesToSave");
			SnowData.Altitude = loadCaseSettings.Altitude;
			model.CombinationsAndLoadCases.OneRoofBuilding_SK = loadCaseSettings.OneRoofBuilding_SK;
			model.CombinationsAndLoadCases.Psi1AndPsi2_SK = loadCaseSettings.Psi1AndPsi2_SK;
			base.RaisePropertyChanged("ShowWarning");
		}

		public string UserCombinationUsed
		{
			get
			{
				if (CombinationsAndLoadCases is null)
				{
					return string.Empty;
				}
				if (CombinationsAndLoadCases.UserCombinations)
				{
					return Resources.COMBI_UserCombinationUsed;
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Builds the load case types for the combination dialog. The order of entries follows the
		/// order of the Add calls. Snow is added only for Sk and SAd2 only for Cz. Outside the snow
		/// module, both snow cases (SN1 up to 1000 m, SN2 above) and accidental snow case SAd1 are
		/// always included.
		/// </summary>
		private static IList<TypeOfLoadCase> GetLoadCaseTypes(bool isSnowModule, VariableSpanData data)
		{
			// For Cz this produces 13 entries: the six below, WindBone_QW, SN1, SN2, SAd1, SAd2,
			// Temperature_TAS and WindBreakerAccidental_QW. Sk swaps SAd2 for Snow, which also
			// gives 13.
			List<TypeOfLoadCase> loadCaseTypes = new List<TypeOfLoadCase>
			{
				TypeOfLoadCase.SW, TypeOfLoadCase.DLr, TypeOfLoadCase.AL,
				TypeOfLoadCase.ILh,
				TypeOfLoadCase.WPr, TypeOfLoadCase.WUr
			};
			if (data.CountryCode == CountryCode.Sk)
			{
				loadCaseTypes.Add(TypeOfLoadCase.Snow);
			}
			loadCaseTypes.Add(TypeOfLoadCase.WindBone_QW);
			if (isSnowModule)
			{
				// In the snow module, missing snow data is replaced by country defaults, so this
				// call can modify the passed model.
				if (data.SnowData is null)
				{
					SnowRegionProvider snowRegionProvider = new SnowRegionProvider(data.CountryCode);
					data.SnowData = new SnowLoad();
					snowRegionProvider.SetDefault(data.SnowData);
				}
				// Below 1000.0 altitude only SN1 is offered; at 1000.0 and above only SN2 is
				// offered. For example, 999.9 gives SN1 and 1000.0 gives SN2.
				if (data.SnowData.Altitude < 1000.0)
				{
					loadCaseTypes.Add(TypeOfLoadCase.SN1);
				}
				else
				{
					loadCaseTypes.Add(TypeOfLoadCase.SN2);
				}
			}
			else
			{
				loadCaseTypes.Add(TypeOfLoadCase.SN1);
				loadCaseTypes.Add(TypeOfLoadCase.SN2);
			}
			if (!isSnowModule || data.IsSnowLoadAcc_1)
			{
				loadCaseTypes.Add(TypeOfLoadCase.SAd1);
			}
			if ((!isSnowModule || data.IsSnowLoadAcc_2) && data.CountryCode == CountryCode.Cz)
			{
				loadCaseTypes.Add(TypeOfLoadCase.SAd2);
			}
			loadCaseTypes.Add(TypeOfLoadCase.Temperature_TAS);
			loadCaseTypes.Add(TypeOfLoadCase.WindBreakerAccidental_QW);
			return loadCaseTypes;
		}

		private static void RemoveAccidentalCombinations(CombinationsAndLoadCases combinationData)
		{
			List<Combination> userCombinations = new List<Combination>();
			// Matches are gathered first and removed in a second loop, so the collection is not
			// changed while it is being enumerated.
			foreach (Combination combination in combinationData.CombinationsAccidental.Combinations.Where((Combination x) => x.UserLoadCases != null))
			{
				userCombinations.Add(combination);
			}
			foreach (Combination userCombination in userCombinations)
			{
				combinationData.CombinationsAccidental.Combinations.Remove(userCombination);
			}
		}

		public double LoadWidthOrigin
		{
			get
			{
				return loadWidth;
			}
			set
			{
				// The setter compares against groundSnowLoad and stores there, then copies that
				// value into LoadWidth and raises its change.
				if (!(groundSnowLoad == value))
				{
					Set("LoadWidthOrigin", ref groundSnowLoad, value);
					LoadWidth = groundSnowLoad;
					RaisePropertyChanged("LoadWidth");
				}
			}
		}

		public WindSnowScene Scene2DSnowLeft
		{
			get
			{
				// On first read the left scene is built in Primary mode and cached; it is rebuilt
				// only after the field is set back to null.
				if (begWindSnowScene is null)
				{
					GetModel();
					begWindSnowScene = BuildWindSnowScene(CalculationMode.Primary);
					RaisePropertiesChanged("Scene2DSnowLeft");
				}
				return begWindSnowScene;
			}
			set
			{
				if (!object.Equals(begWindSnowScene, value))
				{
					begWindSnowScene = value;
					RaisePropertyChanged("Scene2DSnowLeft");
				}
			}
		}

		public WindSnowScene Scene2DSnowRight
		{
			get
			{
				if (endWindSnowScene is null)
				{
					GetModel();
					// The right scene is built the same way in Secondary mode.
					endWindSnowScene = BuildWindSnowScene(CalculationMode.Secondary);
					RaisePropertiesChanged("Scene2DSnowRight");
				}
				return endWindSnowScene;
			}
			set
			{
				if (!object.Equals(endWindSnowScene, value))
				{
					endWindSnowScene = value;
					RaisePropertyChanged("Scene2DSnowRight");
				}
			}
		}

		public SnowCombiDrawing SnowCombiDrawing
		{
			get
			{
				return snowCombiDrawing;
			}
			set
			{
				if (snowCombiDrawing != value)
				{
					snowCombiDrawing = value;
					// Changing the drawing raises notifications for both scenes so bound views
					// re-read them; the cached scene fields themselves are not cleared here.
					RaisePropertyChanged("Scene2DSnowLeft");
					RaisePropertyChanged("Scene2DSnowRight");
					RaisePropertyChanged("SnowCombinationDrawing");
				}
			}
		}

		public bool AccidentalSnowIsVisible
		{
			get
			{
				// Accidental snow is hidden only for Pl and Sk.
				if (base.CountryCode != CountryCode.Pl && base.CountryCode != CountryCode.Sk)
				{
					return true;
				}
				return false;
			}
		}

		public bool IsSnowAccumulationAndCodeCzSkPl
		{
			get
			{
				// True only when the IsSnowAccumulation flag is false and the country is
				// EU_AtDeUkLu, EU_HU, EU_CZ or EU_RO.
				if (!IsSnowAccumulation && (base.CountryCode == CountryCode.EU_AtDeUkLu || base.CountryCode == CountryCode.HU || base.CountryCode == CountryCode.Cz || base.CountryCode == CountryCode.RO))
				{
					return true;
				}
				return false;
			}
		}

		public bool IsSnowModuleAndCodeCzSkPl
		{
			get
			{
				// This depends on the country code alone, unlike IsSnowAccumulationAndCodeCzSkPl,
				// which also requires IsSnowAccumulation to be false.
				if (base.CountryCode == CountryCode.EU_AtDeUkLu || base.CountryCode == CountryCode.HU || base.CountryCode == CountryCode.Cz || base.CountryCode == CountryCode.RO)
				{
					return true;
				}
				return false;
			}
		}
	}
}
