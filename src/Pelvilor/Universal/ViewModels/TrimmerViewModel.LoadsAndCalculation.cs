/*
 * Opens the snow, wind, fire-resistance and member-edit dialogs, copies what they return into the
 * load, geometry and wind-zone state, and clears stale results; it also runs the structural
 * calculation on a background task with progress reporting and cancellation. Wind data flows from
 * OnRunWindLoad into InitializeWindZones, which builds the zone list, and then into
 * SetWindLoadResults. SetWindLoadResults picks a zone and passes it to ApplyWallWindZone or
 * ApplyRoofWindZone, which set the load values and highlight that zone. The zone list has to be
 * built before a zone is applied, because the highlighting only works on an existing list.
 */
using CI;
using MyToolkit.UI;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Combinations;
using Pelvilor.CalcController.Universal;
using Pelvilor.ClimaLoads;
using Pelvilor.ClimaLoads.ViewModels;
using Pelvilor.ClimaLoads.ViewModels.Wind;
using Pelvilor.Common;
using Pelvilor.Common.Combinations;
using Pelvilor.Common.Helpers;
using Pelvilor.Common.Universal;
using Pelvilor.Common.Wind;
using Pelvilor.DataModel;
using CountryCode = Pelvilor.DataModel.CountryCode;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Snow;
using Pelvilor.DataModel.Universal;
using Pelvilor.DataModel.Wind;
using Pelvilor.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Pelvilor.Universal.ViewModels
{
	internal partial class TrimmerViewModel : AbstractUniversalViewModel, IProfileTypeSettings
	{
		/// <summary>
		/// Looks for the governing reliability-inspection combination among the first three special
		/// combinations, evaluated with psi0 = 1. It removes the current snow share from that total
		/// and passes the remainder and the snow factor to the snow dialog.
		/// </summary>
		private void OnRunSnowLoad(ActionType actionType)
		{
			UniversalData model = GetModel();
			float psi0 = 1f;
			CombiProvider roofCombiProvider = CombiProvider.GetRoofCombiProvider(base.CountryCode);
			CombiProvider.CombiSettings combiSettings = new CombiProvider.CombiSettings
			{
				Psi0 = psi0,
				LoadSituation = LoadSituationType.ReliabilityInspection
			};
			IList<double> loadingsForSnow = GetLoadingsForSnow(model);
			IList<float[]> specialUdpCombinations = roofCombiProvider.GetSpecialUdpCombinations(combiSettings);
			// Requires at least one special combination. Combinations after the third are never
			// evaluated.
			float[] combination = specialUdpCombinations[0];
			double maxValue = CombiProvider.Evaluate(loadingsForSnow, combination);
			// The coefficient at index 5 is used as the snow factor, and it always stays paired
			// with the winning combination. Because the comparison is strict, an earlier
			// combination wins a tie.
			float snowFactor = combination[5];
			if (specialUdpCombinations.Count > 1)
			{
				combination = specialUdpCombinations[1];
				if (maxValue < CombiProvider.Evaluate(loadingsForSnow, combination))
				{
					maxValue = CombiProvider.Evaluate(loadingsForSnow, combination);
					snowFactor = combination[5];
				}
			}
			if (specialUdpCombinations.Count > 2)
			{
				combination = specialUdpCombinations[2];
				if (maxValue < CombiProvider.Evaluate(loadingsForSnow, combination))
				{
					maxValue = CombiProvider.Evaluate(loadingsForSnow, combination);
					snowFactor = combination[5];
				}
			}
			// Takes out the snow part so the dialog sees only the other loads. For example, a
			// total of 2.0 with factor 1.5 and SnowLoad 0.8 leaves 2.0 - 1.2 = 0.8.
			maxValue -= snowFactor * (double)Load.SnowLoad;
			// Mode 0 opens the basic snow dialog; any other action opens mode 2.
			SnowLoad snowLoad = DialogService.ShowSnowModuleDialog(ViewState.Calculation, (actionType == ActionType.SnowLoadBasic) ? 0 : 2, base.CountryCode, 1.0, Load.SnowData, Load.IsSnowLoadAc, false, maxValue, snowFactor, false);
			// A null result leaves every snow value as it was.
			if (snowLoad == null)
			{
				return;
			}
			// Load and Load2 are always given the same snow data so that both stay consistent.
			Load.IsSnowLoadAc = (Load2.IsSnowLoadAc = snowLoad.IsSnowLoadAcc1);
			Load.SnowData = (Load2.SnowData = snowLoad);
			// The snow data is always stored, but the numeric loads are copied only for the
			// default loading type.
			if (snowLoad.SnowTypeLoading != default(SnowTypeLoading))
			{
				return;
			}
			// Rounded to a whole number, so 742.6 becomes 743. The accidental value below is not
			// rounded.
			Load.SnowLoad = (Load2.SnowLoad = Math.Round(snowLoad.SnowLoadResults.Drifts_s1, 0));
			if (snowLoad.IsSnowLoadAcc1)
			{
				Load.SnowLoadAc = (Load2.SnowLoadAc = snowLoad.SnowLoadResultsAcc_1.Drifts_s1);
			}
		}

		/// <summary>
		/// Error validation is switched off while the dialog is open and switched on again
		/// afterwards, including when the dialog is cancelled.
		/// </summary>
		private void OnRunWindLoad()
		{
			DisableErrorsValidation();
			IProjectItem projectItem = GetProjectItem();
			ViewState viewState = ViewState.Calculation;
			ViewState windObjectType = ViewState.UniversalModuleRoofPurlin;
			// For wall girts, both the dialog state and the zone type become
			// UniversalModuleWallGirt. Otherwise the dialog opens in Calculation mode and roof
			// zones are used.
			if (UniversalDataSystem == UniversalDataSystem.UniversalModule2)
			{
				windObjectType = (viewState = ViewState.UniversalModuleWallGirt);
			}
			WindLoad windLoad = DialogService.ShowWindModuleDialog(viewState, projectItem, base.CountryCode, Load.WindData, Geometry.RoofAngle / Math.PI * 180.0, true);
			if (windLoad != null)
			{
				CLogEventInformation clogEventInformation = new CLogEventInformation
				{
					EventAction = "Wind",
					EventLabel = ((UniversalDataSystem != UniversalDataSystem.UniversalModule1) ? string.Empty : WindLoadViewModel.GetFormatedRoofType(windLoad.RoofType))
				};
				LogEventInformationC(clogEventInformation);
				Geometry.RoofAngle = windLoad.AngleAlpha / 180.0 * Math.PI;
				Load.WindData = windLoad;
				// This must be set before the zones are applied, because applying a zone writes
				// the chosen zone mark into ReferencedWindData.
				ReferencedWindData = windLoad;
				// Builds the zone list first, so that SetWindLoadResults can highlight the chosen
				// entry in it.
				InitializeWindZones(windObjectType, windLoad);
				SetWindLoadResults(windObjectType, windLoad);
			}
			EnableErrorsValidation();
		}

		/// <summary>
		/// The wind direction chosen in the wind data decides whether the longitudinal or the cross
		/// results are used. The wall or roof variant of that list is turned into display items and
		/// stored in WallWindZones or RoofWindZones.
		/// </summary>
		public void InitializeWindZones(ViewState windType, WindLoad windLoad)
		{
			IList<EvlatraZoneResult> list = null;
			EvlatraPickModel pdfPick = GetPdfPick(windType, windLoad);
			if (windLoad != null)
			{
				switch (pdfPick)
				{
				case EvlatraPickModel.Longitudinal:
					list = ((windType == ViewState.UniversalModuleWallGirt) ? windLoad.Evlatra.LongitudinalWallWind : windLoad.Evlatra.LongitudinalWind);
					break;
				case EvlatraPickModel.Transverse:
					list = (windType == ViewState.UniversalModuleWallGirt) ? windLoad.Evlatra.CrossWallWind : windLoad.Evlatra.CrossWind;
					break;
				default:
					throw new NotImplementedException("OnRunWindLoad - not implemented EvlatraPickModel");
				}
			}
			IEnumerable<ListItemData> windZonesForPresentation = WindZonesHelper.GetWindZonesForPresentation(list);
			if (windType == ViewState.UniversalModuleWallGirt)
			{
				WallWindZones = windZonesForPresentation;
			}
			else
			{
				RoofWindZones = windZonesForPresentation;
			}
		}

		/// <summary>
		/// Roof purlins and multi-span use the roof direction pick, and wall girts use the wall
		/// pick. Any other view state throws.
		/// </summary>
		private EvlatraPickModel GetPdfPick(ViewState windType, WindLoad windLoad)
		{
			if (windLoad != null)
			{
				switch (windType)
				{
				case ViewState.UniversalModuleRoofPurlin:
				case ViewState.MultiSpan:
					return windLoad.Evlatra.EvlatraPick;
				case ViewState.UniversalModuleWallGirt:
					return windLoad.Evlatra.EvlatraPickWall;
				}
			}
			throw new NotImplementedException();
		}

		/// <summary>
		/// Uses the zone whose name matches the stored wall or roof mark, so running the dialog
		/// again keeps the earlier choice; if no name matches, the first zone is used. An empty
		/// zone list leaves the loads unchanged.
		/// </summary>
		private void SetWindLoadResults(ViewState windType, WindLoad windLoad)
		{
			IList<EvlatraZoneResult> windZones;
			switch (GetPdfPick(windType, windLoad))
			{
			case EvlatraPickModel.Longitudinal:
				windZones = ((windType == ViewState.UniversalModuleWallGirt) ? windLoad.Evlatra.LongitudinalWallWind.AsReadOnly() : windLoad.Evlatra.LongitudinalWind.AsReadOnly());
				break;
			case EvlatraPickModel.Transverse:
				windZones = ((windType == ViewState.UniversalModuleWallGirt) ? windLoad.Evlatra.CrossWallWind.AsReadOnly() : windLoad.Evlatra.CrossWind.AsReadOnly());
				break;
			default:
				throw new NotImplementedException("OnRunWindLoad - not implemented EvlatraPickModel");
			}
			if (windType == ViewState.UniversalModuleWallGirt)
			{
				if (windZones.Any())
				{
					EvlatraZoneResult evlatraZoneResult = windZones.FirstOrDefault((EvlatraZoneResult c) => c.Name == windLoad.WallWindZoneMark);
					if (evlatraZoneResult != null)
					{
						ApplyWallWindZone(evlatraZoneResult);
					}
					else
					{
						ApplyWallWindZone(windZones[0]);
					}
				}
			}
			else if (windZones.Any())
			{
				EvlatraZoneResult roofZoneResult = windZones.FirstOrDefault((EvlatraZoneResult c) => c.Name == windLoad.RoofWindZoneMark);
				if (roofZoneResult != null)
				{
					ApplyRoofWindZone(roofZoneResult);
				}
				else
				{
					ApplyRoofWindZone(windZones[0]);
				}
			}
		}

		private void ApplyWallWindZone(EvlatraZoneResult zone)
		{
			// Rounds the magnitude to the nearest multiple of 10, so 437 gives 43.7, then 44, then
			// 440.
			Load.WindPressure = Math.Round(Math.Abs(zone.Pressure) * 0.1, 0) / 0.1;
			Load.WindUplift = Math.Round(Math.Abs(zone.Sucction) * 0.1, 0) / 0.1;
			// Storing the zone name here is what lets SetWindLoadResults find the same zone again
			// later.
			ReferencedWindData.WallWindZoneMark = zone.Name;
			if (WallWindZones == null)
			{
				return;
			}
			string zoneDisplayName = WindZonesHelper.GetZoneDisplayName(zone);
			if (zoneDisplayName == null)
			{
				return;
			}
			// Works on a list copy: every item is reset, the matching display name is highlighted,
			// and the copy is assigned back and announced so the view redraws. If no item matches,
			// the colours stay as they were.
			List<ListItemData> list = WallWindZones.ToList();
			ListItemData listItemData = list.FirstOrDefault((ListItemData c) => (string)c.DisplayValue == zoneDisplayName);
			if (listItemData == null)
			{
				return;
			}
			foreach (ListItemData item in list)
			{
				item.BackgroundColor = Brushes.Transparent;
				item.ForegroundColor = Brushes.Black;
			}
			listItemData.BackgroundColor = BlueBrushBeam;
			listItemData.ForegroundColor = Brushes.White;
			WallWindZones = list;
			RaisePropertyChanged("WallWindZones");
		}

		private void ApplyRoofWindZone(EvlatraZoneResult zone)
		{
			// Sets the roof loads, which depend on the country and roof type, before the matching
			// zone item is highlighted.
			SetLoad(zone, ReferencedWindData.RoofType);
			if (RoofWindZones == null)
			{
				return;
			}
			string zoneDisplayName = WindZonesHelper.GetZoneDisplayName(zone);
			if (zoneDisplayName == null)
			{
				return;
			}
			List<ListItemData> list = RoofWindZones.ToList();
			ListItemData listItemData = list.Find((ListItemData c) => (string)c.DisplayValue == zoneDisplayName);
			if (listItemData == null)
			{
				return;
			}
			foreach (ListItemData item in list)
			{
				item.BackgroundColor = Brushes.Transparent;
				item.ForegroundColor = Brushes.Black;
			}
			listItemData.BackgroundColor = BlueBrushBeam;
			listItemData.ForegroundColor = Brushes.White;
			RoofWindZones = list;
			RaisePropertyChanged("RoofWindZones");
		}

		/// <summary>
		/// Splits a zone result into an uplift and a pressure magnitude, each then rounded to a
		/// multiple of 10. For ENV56/ENV55 domed or mono-pitched roofs, uplift is the most negative
		/// of 0, Pressure and Sucction, and pressure is the most positive. Pressure -400 with
		/// Sucction 300 gives uplift 400 and pressure 300.
		/// </summary>
		private void SetLoad(EvlatraZoneResult item, RadioButtonsRoofType roofType)
		{
			double pressure;
			double uplift;
			if (base.CountryCode == CountryCode.ENV56 || base.CountryCode == CountryCode.ENV55)
			{
				if (roofType == RadioButtonsRoofType.Domed || roofType == RadioButtonsRoofType.MonoPitched)
				{
					uplift = Math.Abs(MathHelper.Min(0.0, item.Pressure, item.Sucction));
					pressure = Math.Abs(MathHelper.Max(0.0, item.Pressure, item.Sucction));
				}
				else
				{
					// For the other ENV56/ENV55 roof types, uplift is |Pressure| whatever its
					// sign, and pressure is the positive part of Sucction.
					uplift = Math.Abs(item.Pressure);
					pressure = Math.Abs(Math.Max(0.0, item.Sucction));
				}
			}
			else
			{
				// For all other countries, only a non-positive Sucction counts as uplift and only
				// a positive Pressure counts as pressure. Sucction -620 with Pressure 150 gives
				// 620 and 150.
				if (item.Sucction > 0.0)
				{
					uplift = 0.0;
				}
				else
				{
					uplift = Math.Abs(item.Sucction);
				}
				if (item.Pressure > 0.0)
				{
					pressure = Math.Abs(item.Pressure);
				}
				else
				{
					pressure = 0.0;
				}
			}
			Load.WindUplift = Math.Round(Math.Abs(uplift) * 0.1, 0) / 0.1;
			Load.WindPressure = Math.Round(Math.Abs(pressure) * 0.1, 0) / 0.1;
			ReferencedWindData.RoofWindZoneMark = item.Name;
		}

		/// <summary>
		/// Being async void, this method catches every exception itself. The finally block always
		/// ends the progress display, with an empty message on success or after a validation error,
		/// or with the error text.
		/// </summary>
		private async void OnCalculate()
		{
			string message = string.Empty;
			try
			{
				ProgressViewModelHelper.SetStartProgress(Progress);
				string validationErrors = ValidateViewModel();
				if (!string.IsNullOrEmpty(validationErrors))
				{
					ShowError(validationErrors);
					return;
				}
				if (CalculationSettings == null)
				{
					CalculationSettings = InitializeCalculationSettings();
				}
				UniversalData model = GetModel();
				// Each run gets a new token source, which is also given to Progress so that a
				// cancel from the UI reaches the current run.
				cancellationTokenSource = new CancellationTokenSource();
				Progress.CancellationTokenSource = cancellationTokenSource;
				// Progress<T> posts these callbacks to the context it was created on, here the UI.
				// A negative percentage leaves the bar indeterminate.
				Progress<ProgressChangedEventArgs> progressHandler = new Progress<ProgressChangedEventArgs>(delegate(ProgressChangedEventArgs e)
				{
					if (e.UserState != null)
					{
						Progress.Message = e.UserState as string;
					}
					if (e.ProgressPercentage >= 0)
					{
						Progress.IsIndeterminate = false;
						Progress.Value = e.ProgressPercentage;
					}
				});
				CLogEventInformationCombination cLogEventInformationCombination = CombinationHelper.GetCLogEventInformationCombination(model.CountryCode, model.CombinationsAndLoadCases);
				CLogEventInformation logEventInformation = new CLogEventInformation
				{
					EventAction = "Calculate",
					EventLabel = UniversalModuleType,
					StabilityRestriction = GetStabilityRestriction(model.Geometry.Members),
					FireResistanceType = model.FireResistanceData?.FireResistanceType,
					FireResistanceMethod = model.FireResistanceData?.FireResistanceMethod,
					UniversalModuleSubType = UniversalDataSystem.ToString(),
					CLogEventInformationCombination = cLogEventInformationCombination
				};
				LogEventInformationC(logEventInformation);
				// Calculate runs on a pool thread, and the await resumes on the UI context before
				// the view-model fields are set.
				var tuple = await Task.Factory.StartNew(() => Calculate(model, cancellationTokenSource.Token, progressHandler));
				results = tuple.Item1;
				calculationUniversalModuleData = tuple.Item2;
				calculationUniversalModuleData.Results = results;
				calculationUniversalModuleData.ViewModel = this;
				RaisePropertyChanged("CalculationUniversalModuleData");
				ResultsVisibility = Visibility.Visible;
				Scene2DSettings.Connections = true;
				RaisePropertiesChanged("");
				// Makes WPF re-check the CanExecute state of commands, which may depend on the new
				// results.
				CommandManager.InvalidateRequerySuggested();
			}
			catch (OperationCanceledException)
			{
				message = Pelvilor.Resources.Properties.Resources.CalculationInterrupted;
			}
			catch (Exception ex)
			{
				message = ex.GetType().Name + ": " + ex.Message;
			}
			finally
			{
				ProgressViewModelHelper.SetEndProgress(Progress, message);
			}
		}

		/// <summary>
		/// Returns the stability restriction only when every member has the same one. Mixed values
		/// or no members give null; for example, Restrained together with NonRestrained gives null.
		/// </summary>
		private static StabilityRestriction? GetStabilityRestriction(IEnumerable<MemberData> members)
		{
			IList<StabilityRestriction> list = (from m in members
				select m.PurlinStability).Distinct().ToList();
			if (list.Count != 1)
			{
				return null;
			}
			return list[0];
		}

		private void OnGeometryUpdated()
		{
			DeleteResultsRedrawScene();
		}

		/// <summary>
		/// A load change clears results the same way a geometry change does, and also refreshes
		/// IsLoads2Snow.
		/// </summary>
		private void OnLoadUpdated()
		{
			OnGeometryUpdated();
			RaisePropertiesChanged("IsLoads2Snow");
		}

		private void OnOtherUpdated()
		{
			DeleteResultsRedrawScene();
		}

		/// <summary>
		/// Only members whose limit matched the old value within 1e-10 are updated, so a member
		/// edited to its own limit keeps it.
		/// </summary>
		private void DeflectionLimitChanged(double oldValue, double newValue)
		{
			foreach (MemberData member in Geometry.Members)
			{
				if (member.DeflectionLimit.IsEqual(oldValue, 1E-10))
				{
					member.DeflectionLimit = newValue;
				}
			}
		}

		/// <summary>
		/// Unlike DeflectionLimitChanged, this overwrites the second limit on every member.
		/// </summary>
		private void DeflectionLimitChanged2(double newValue)
		{
			foreach (MemberData member in Geometry.Members)
			{
				member.DeflectionLimit2 = newValue;
			}
		}

		private void OnRunFireResistance()
		{
			DisableErrorsValidation();
			FireResistanceData fireResistanceData = FireResistanceData;
			// The dialog is always opened with NonRestrained stability. Results are cleared only
			// if an edit is accepted.
			FireResistanceData editedFireResistanceData = DialogService.ShowFireResistanceDialog(fireResistanceData, StabilityRestriction.NonRestrained, base.CountryCode, false);
			if (editedFireResistanceData != null)
			{
				FireResistanceData = editedFireResistanceData;
				RaisePropertyChanged("FireResistanceVisible");
				RaisePropertyChanged("FireResistanceInfo");
				DeleteResultsRedrawScene();
			}
			EnableErrorsValidation();
		}

		/// <summary>
		/// Struts are filled in first, so the dialog shows default strut slots. The list of load
		/// types offered depends on the system, and ENV55 offers SURFACE where the others offer
		/// PARTAREA. Any other system passes null.
		/// </summary>
		internal void OnRunMemberEdit(int masterpage, int page)
		{
			DisableErrorsValidation();
			UniversalData model = GetModel();
			InitializeStruts(model);
			IList<TypeOfUILoadCase> presentedLoadingTypesOfUILoadCase = null;
			switch (UniversalDataSystem)
			{
			case UniversalDataSystem.UniversalModule1:
				if (base.CountryCode == CountryCode.ENV55)
				{
					presentedLoadingTypesOfUILoadCase = new List<TypeOfUILoadCase>
					{
						TypeOfUILoadCase.LOAD,
						TypeOfUILoadCase.QWALL,
						TypeOfUILoadCase.FORCE,
						TypeOfUILoadCase.SURFACE,
						TypeOfUILoadCase.QWALL,
						TypeOfUILoadCase.TEMPERATURE,
						TypeOfUILoadCase.SNOW_TO_WALL
					};
				}
				else
				{
					presentedLoadingTypesOfUILoadCase = new List<TypeOfUILoadCase>
					{
						TypeOfUILoadCase.LOAD,
						TypeOfUILoadCase.QWALL,
						TypeOfUILoadCase.FORCE,
						TypeOfUILoadCase.PARTAREA,
						TypeOfUILoadCase.QWALL,
						TypeOfUILoadCase.TEMPERATURE,
						TypeOfUILoadCase.SNOW_TO_WALL
					};
				}
				break;
			case UniversalDataSystem.UniversalModule2:
				presentedLoadingTypesOfUILoadCase = new List<TypeOfUILoadCase>
				{
					TypeOfUILoadCase.TEMPERATURE,
					TypeOfUILoadCase.SNOW_TO_WALL
				};
				break;
			case UniversalDataSystem.UniversalModule3:
				presentedLoadingTypesOfUILoadCase = new List<TypeOfUILoadCase>
				{
					TypeOfUILoadCase.LOAD,
					TypeOfUILoadCase.QWALL,
					TypeOfUILoadCase.FORCE
				};
				break;
			}
			UniversalData universalData = DialogService.ShowMemberEditUMDialog(model, base.CountryCode, false, masterpage, page, presentedLoadingTypesOfUILoadCase);
			if (universalData != null)
			{
				UniversalData editedModel = universalData;
				// A new GeometryViewModel replaces the old one, so the change handler has to be
				// attached again or geometry edits would stop clearing results.
				Geometry = new GeometryViewModel(editedModel.Geometry);
				Geometry.GeometryChangedEvent += OnGeometryUpdated;
				PointForces = editedModel.PointForces;
				// Point forces are switched on in the scene only if at least one force has a
				// non-zero value or Value2.
				if (PointForces.Any((PointForce c) => !c.Value.IsZero(1E-09) || !c.Value2.IsZero(1E-09)))
				{
					Scene2DSettings.PointForce = true;
					IsLoadForces = true;
					RaisePropertyChanged("Scene2DSettingsPointForce");
				}
				foreach (MemberData member in Geometry.Members)
				{
					if (!member.Struts.Any())
					{
						continue;
					}
					// Any strut slot with a count above zero switches struts on in the scene.
					for (int i = 0; i < member.Struts.Count; i++)
					{
						if (member.Struts[i].StrutsCount > 0)
						{
							Scene2DSettings.Struts = true;
							RaisePropertyChanged("Scene2DSettingsStruts");
						}
					}
				}
				DeleteResultsRedrawScene();
			}
			EnableErrorsValidation();
		}

		/// <summary>
		/// Only members without struts get default slots, and existing strut data is kept.
		/// </summary>
		private static void InitializeStruts(UniversalData data)
		{
			foreach (MemberData member in data.Geometry.Members)
			{
				if (member.Struts == null || !member.Struts.Any())
				{
					// Points at the same distance along the member count once, point loads not
					// (the gaps the scene, the model and the checks take). For n distinct points,
					// n-1 struts are added, indexed from 1.
					List<MemberImportantPoint> list = MemberDataHelper.GetMemberImportantPoints(data, member).Where((MemberImportantPoint v) => !v.FromPointForces).Distinct((MemberImportantPoint v, MemberImportantPoint u) => v.BeginPos == u.BeginPos).ToList();
					for (int i = 0; i < list.Count - 1; i++)
					{
						member.Struts.Add(new StrutsData
						{
							Index = i + 1
						});
					}
				}
			}
		}
	}
}
