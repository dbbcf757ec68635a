/*
 * Turns wind-load results into the purlin module's pressure and uplift zone lists, and highlights
 * the selected roof wind zone. A new load comes from ShowWindLoadDialog2, or from
 * RecalculateWindLoadIfNeeded when stored results are missing. Both feed RefreshZoneLists, which
 * calls FillWindZoneLists twice; each call passes the zones through AdjustZoneResultsForCountry
 * and AdjustZoneLengths. SelectZoneFromWindLoad goes through HighlightZone to UpdateZoneValues,
 * which sets MaxSuction and MaxPressure and writes the zone name back into
 * Model.WindData.RoofWindZoneMark. The methods share the Model lists, the count properties and
 * CountryCode, which picks the wind direction and sign rules.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CI;
using PrideZa.Diagnostics;
using Pelvilor.ClimaLoads.ViewModels.Wind;
using Pelvilor.Common;
using Pelvilor.DataModel;
using CountryCode = Pelvilor.DataModel.CountryCode;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Wind;
using Pelvilor.Common.Helpers;
using System.Windows.Media;
using Pelvilor.Common.Wind;
using WindLoad = Pelvilor.DataModel.Wind.WindLoad;
using WindZoneHelper = Pelvilor.Common.Wind.WindZonesHelper;

namespace Pelvilor.Purlins.ViewModels
{
    public sealed partial class SameSpanViewModel : ModuleViewModel<SameSpanData>
    {
        /// <summary>
        /// Backing list for the zone labels shown in the view; the setter raises a change through
        /// OnSourcePropertyChanged2 only when Equals finds the new value different from the stored
        /// one.
        /// </summary>
        public IEnumerable<ListItemData> RoofWindZones
        {
            get => listItems;
            set
            {
                if (Equals(listItems, value))
                {
                    return;
                }

                listItems = value;
                OnSourcePropertyChanged2(this, new PropertyChangedEventArgs(nameof(RoofWindZones)));
            }
        }

        /// <summary>
        /// Validation is turned off while the dialog is open and turned back on afterwards. When
        /// the dialog gives back no result, the model is left as it was.
        /// </summary>
        private void ShowWindLoadDialog2()
        {
            CLogEventInformation eventInformation =
                new CLogEventInformation() { EventAction = "Wind Catalogue button clicked", EventLabel = Model.BayLength.ToString() };
            LogEventInformationC(eventInformation);
            IDialogService dialogService = ServiceLocator.GetInstance<IDialogService>();
            DisableErrorsValidation();
            IProjectItem projectItem = GetProjectItem();
            WindLoad result = null;

            // The model keeps the roof angle in radians and the dialog takes degrees, so a stored
            // angle of π/6 is passed as 30.
            result = dialogService.ShowWindModuleDialog(ViewState.Model2016, projectItem, CountryCode, Model.WindData,
                    Model.RoofAngle / Math.PI * 180, false);

            if (result != null)
            {
                //new Model from WindClima was set
                eventInformation = new CLogEventInformation() { EventAction = "Wind Catalogue button clicked", EventLabel = WindLoadViewModel.GetFormatedRoofType(result.RoofType) };
                LogEventInformationC(eventInformation);
                // The zone lists are rebuilt from the new result before Model.WindData is replaced.
                // RefreshZoneLists reads the Model lists but takes the load as a parameter.
                RefreshZoneLists(result);
                // Both validity flags are set, but a change is raised only for
                // IsWindLoadFromModuleValid.
                IsWindLoadFromModuleValid = true;
                IsWindZoneCalculationValid = true;
                RaisePropertyChanged("IsWindLoadFromModuleValid");
                Model.WindData = result;
                // Turns the dialog's degree angle back into radians, so 30 becomes π/6.
                Model.RoofAngle = result.AngleAlpha / 180 * Math.PI;
            }

            IsWindActionMarksEnable = true;
            EnableErrorsValidation();
        }

        /// <summary>
        /// Does nothing when there is no wind data or calculateWindLoad is false. In every other
        /// case the zone lists are rebuilt, whether or not the wind was recalculated.
        /// </summary>
        private void RecalculateWindLoadIfNeeded()
        {
            if (Model.WindData != null)
            {
                if (calculateWindLoad)
                {
                    // The wind is recalculated only when the Evlatra result or either wind direction
                    // is missing. Otherwise the stored results are reused.
                    if (Model.WindData?.Evlatra == null || (Model.WindData.Evlatra.LongitudinalWind == null || Model.WindData.Evlatra.CrossWind == null))
                    {
                        // Recalculate the wind
                        var windController = CreateWindLoadViewModel(CountryCode);
                        windController.SetModel(Model.WindData);
                        windController.Calculate();
                        // The recalculated model from the controller replaces Model.WindData
                        // before the lists are refilled from it.
                        Model.WindData = windController.GetModel();
                    }
                    RefreshZoneLists(Model.WindData);
                }
            }
        }

        /// <summary>
        /// EvlatraPick picks the direction: Internal reads LongitudinalWind, External reads
        /// CrossWind, and any other value throws.
        /// </summary>
        private void SelectZoneFromWindLoad(WindLoad windLoad)
        {
            IReadOnlyList<EvlatraZoneResult> result;

            switch (windLoad.Evlatra.EvlatraPick)
            {
                case EvlatraPickModel.Internal:
                    result = windLoad.Evlatra.LongitudinalWind.AsReadOnly();
                    break;
                case EvlatraPickModel.External:
                    result = windLoad.Evlatra.CrossWind.AsReadOnly();
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(windLoad));
            }

            // Looks for the zone whose name matches the stored RoofWindZoneMark. If none matches,
            // the first zone is used, so the chosen list must hold at least one zone.
            var windZone = result.FirstOrDefault(x => x.Name == windLoad.RoofWindZoneMark);
            if (windZone != null)
            {
                HighlightZone(windZone);
            }
            else
            {
                HighlightZone(result[0]);
            }
        }

        /// <summary>
        /// UpdateZoneValues runs first, so the maximum values and the stored zone mark change even
        /// when no label list exists or no label matches.
        /// </summary>
        private void HighlightZone(EvlatraZoneResult windzone)
        {
            UpdateZoneValues(windzone, Model.WindData.RoofType);
            if (RoofWindZones == null)
            {
                return;
            }

            string markup = WindZoneHelper.GetZoneDisplayName(windzone);
            if (markup == null)
            {
                return;
            }

            // The labels are copied into a new list, so the assignment below is not the same
            // reference and the setter raises its change. The explicit RaisePropertyChanged after
            // it raises a second notice.
            var pordributemarkup = RoofWindZones.ToList();
            var findzone = pordributemarkup.FirstOrDefault(x => (string)x.DisplayValue == markup);
            if (findzone == null)
            {
                return;
            }

            // Every label is reset to transparent on black before the matching one is coloured.
            // That way only one zone shows as selected.
            foreach (var zone in pordributemarkup)
            {
                zone.BackgroundColor = Brushes.Transparent;
                zone.ForegroundColor = Brushes.Black;
            }

            findzone.BackgroundColor = BlueBrushBeam;
            findzone.ForegroundColor = Brushes.White;
            RoofWindZones = pordributemarkup;
            RaisePropertyChanged("RoofWindZones");
        }

        /// <summary>
        /// For Br and EgyptianCode with the two-pitch roof types, zero, pressure and suction are
        /// compared together. For example, pressure 450 and suction -720 give a suction of 720 and
        /// a pressure of 450. For other roofs under these codes, pressure feeds the suction value
        /// and only a positive suction feeds the pressure value.
        /// </summary>
        private void UpdateZoneValues(EvlatraZoneResult windZone, RadioButtonsRoofType roofType)
        {
            double minAbsValue;
            double maxAbsValue;
            if (CountryCode == CountryCode.Br || CountryCode == CountryCode.EgyptianCode)
            {
                if (roofType == RadioButtonsRoofType.TwoPitchITMG || roofType == RadioButtonsRoofType.TwoPitchITME)
                {
                    minAbsValue = Math.Abs(MathHelper.Min(0, windZone.Pressure, windZone.Sucction));
                    maxAbsValue = Math.Abs(MathHelper.Max(0, windZone.Pressure, windZone.Sucction));
                }
                else
                {
                    minAbsValue = Math.Abs(windZone.Pressure);
                    maxAbsValue = Math.Abs(Math.Max(0, windZone.Sucction));
                }
            }
            else
            {
                minAbsValue = Math.Abs(windZone.Sucction);
                maxAbsValue = Math.Abs(windZone.Pressure);
            }

            // Rounds to the nearest ten with Math.Round's default to-even midpoint rule: 723 gives
            // 720, 725 gives 720 and 735 gives 740.
            MaxSuction = Math.Round(Math.Abs(minAbsValue) * 0.1, 0) / 0.1;
            MaxPressure = Math.Round(Math.Abs(maxAbsValue) * 0.1, 0) / 0.1;
            Model.WindData.RoofWindZoneMark = windZone.Name;
        }

        /// <summary>
        /// Fills the wind pressure and suction zone lists for the wind zones of the given wind load
        /// </summary>
        /// <param name="windLoad"></param>
        private void RefreshZoneLists(WindLoad windLoad)
        {
            // Under EgyptianCode, the TwoPitchITMG roof takes the pressure and uplift lists from
            // LongitudinalWind and other roofs take them from CrossWind. Every other code uses
            // LongitudinalWind.
            if (CountryCode == CountryCode.EgyptianCode)
            {
                if (windLoad.RoofType == RadioButtonsRoofType.TwoPitchITMG)
                {
                    FillWindZoneLists(windLoad.Evlatra.LongitudinalWind.AsReadOnly(), windLoad.RoofType, Model.WindZonesPressure,
                        Model.WindZonesUplift);
                }
                else
                {
                    FillWindZoneLists(windLoad.Evlatra.CrossWind.AsReadOnly(), windLoad.RoofType, Model.WindZonesPressure, Model.WindZonesUplift);
                }
            }
            else
            {
                FillWindZoneLists(windLoad.Evlatra.LongitudinalWind.AsReadOnly(), windLoad.RoofType, Model.WindZonesPressure, Model.WindZonesUplift);
            }

            MaxPressureCount = Model.WindZonesPressure.Count;
            MaxSuctionCount = Model.WindZonesUplift.Count;
            RaisePropertyChanged("MaxPressureCount");
            RaisePropertyChanged("MaxSuctionCount");

            // FillWindZoneLists clears the lists it is given, so the working lists are created
            // here when they are missing.
            if (Model.WorkingDataZonesCombined == null)
            {
                Model.WorkingDataZonesCombined = new List<WindZone>();
            }

            if (Model.WorkingDataZones == null)
            {
                Model.WorkingDataZones = new List<WindZone>();
            }

            // The working lists come from the other wind direction. FillWindZoneLists puts
            // pressure into its third argument, so WorkingDataZonesCombined holds pressure values
            // and WorkingDataZones holds suction values. WindLoadFromModuleValid is false only
            // when the direction used here has no zones.
            if (CountryCode != CountryCode.EgyptianCode)
            {
                FillWindZoneLists(windLoad.Evlatra.CrossWind.AsReadOnly(), windLoad.RoofType, Model.WorkingDataZonesCombined,
                    Model.WorkingDataZones);
                if (!windLoad.Evlatra.CrossWind.Any())
                {
                    WindLoadFromModuleValid = false;
                }
                else
                {
                    WindLoadFromModuleValid = true;
                }
            }
            else
            {
                if (windLoad.RoofType == RadioButtonsRoofType.TwoPitchITMG)
                {
                    FillWindZoneLists(windLoad.Evlatra.CrossWind.AsReadOnly(), windLoad.RoofType, Model.WorkingDataZonesCombined,
                       Model.WorkingDataZones);
                }
                else
                {
                    FillWindZoneLists(windLoad.Evlatra.LongitudinalWind.AsReadOnly(), windLoad.RoofType, Model.WorkingDataZonesCombined,
                        Model.WorkingDataZones);
                }

                if (!(windLoad.RoofType == RadioButtonsRoofType.TwoPitchITMG ? windLoad.Evlatra.CrossWind : windLoad.Evlatra.LongitudinalWind).Any())
                {
                    WindLoadFromModuleValid = false;
                }
                else
                {
                    WindLoadFromModuleValid = true;
                }
            }

            WorkingDataZonesCombinedCount = Model.WorkingDataZonesCombined.Count;
            WorkingDataZonesCount = Model.WorkingDataZones.Count;
            RaisePropertyChanged("WorkingDataZonesCombinedCount");
            RaisePropertyChanged("WorkingDataZonesCount");
            RaisePropertyChanged("WorkingDataZonesCountString");
            // The scenes are redrawn after the counts are updated, because they come from the
            // refilled lists.
            UpdateWindPressureScene();
            UpdateWindUpliftScene();
            RaisePropertyChanged("DrawWindZonesCountString");
            RaisePropertyChanged("DrawWindZonesCountCombinedString");
        }

        /// <summary>
        /// Both output lists are cleared and rebuilt from the same zones after the country
        /// adjustment. The third argument receives the pressure values and the fourth receives the
        /// suction values. Each list gets its own AdjustZoneLengths pass, keyed on the value that
        /// list keeps, with eight times Model.LoadWidth passed as the last argument.
        /// </summary>
        private void FillWindZoneLists(IList<EvlatraZoneResult> dataEvlatraInput, RadioButtonsRoofType rt, List<WindZone> windZoneResults, List<WindZone> windZoneResultsCombined)
        {
            windZoneResults.Clear();
            windZoneResultsCombined.Clear();

            dataEvlatraInput = AdjustZoneResultsForCountry(dataEvlatraInput, CountryCode, rt);

            var dataEvlatra = AdjustZoneLengths(dataEvlatraInput, x => x.Pressure, Model.LoadWidth * 8);
            var dataEvlatraNegative = AdjustZoneLengths(dataEvlatraInput, x => x.Sucction, Model.LoadWidth * 8);

            windZoneResults.AddRange(dataEvlatra.Select(k => new WindZone
            {
                Value = k.Pressure,
                Length = k.Length
            }));

            windZoneResultsCombined.AddRange(dataEvlatraNegative.Select(k => new WindZone
            {
                Value = k.Sucction,
                Length = k.Length
            }));
        }

        private static IList<EvlatraZoneResult> AdjustZoneResultsForCountry(IList<EvlatraZoneResult> dataEvlatraInput, CountryCode countryCode,
           RadioButtonsRoofType roofType)
        {
            // An empty input returns at once, so the dataEvlatraInput[0] access below is never reached
            // on an empty list.
            if (dataEvlatraInput.Count == 0)
            {
                return dataEvlatraInput;
            }

            // Latin American codes with two-pitch roofs reduce all zones to one. The out value
            // minAbsValue is used as the lowest and maxAbsValue as the highest of all pressures
            // and suctions, each rounded. For example, pressures 300 and -150 with suctions -620
            // and 80 give one zone with pressure 300 and suction -620. If every value is negative,
            // the pressure becomes 0.
            if (countryCode.IsLatinAmer() && (roofType == RadioButtonsRoofType.TwoPitchITMG || roofType == RadioButtonsRoofType.TwoPitchITME))
            {
                dataEvlatraInput.Select(x => x.Pressure).Concat(dataEvlatraInput.Select(x => x.Sucction)).MinMaxByOrDefault(x => x, out double minAbsValue, out double maxAbsValue);
                double maxPressure = Math.Abs(Math.Max(0, Math.Round(maxAbsValue, 0)));
                double maxSucction = Math.Abs(Math.Min(0, Math.Round(minAbsValue, 0)));
                // Cloning the first zone keeps its other fields in the single zone that is
                // returned.
                var windZone = dataEvlatraInput[0].Clone();
                windZone.Pressure = maxPressure;
                windZone.Sucction = -maxSucction;
                return new List<EvlatraZoneResult>() { windZone };
            }

            // The zones are cloned so the swap and clamping below never alter the caller's
            // EvlatraZoneResult objects.
            var windInput = dataEvlatraInput.Select(x => x.Clone()).ToList();

            // For Latin American codes each zone's values swap places: pressure -400 with suction
            // 250 becomes pressure 250 with suction -400.
            if (countryCode.IsLatinAmer())
            {
                //brazil swaps the wind pressures
                foreach (var windZone in windInput)
                {
                    (windZone.Sucction, windZone.Pressure) = (windZone.Pressure, windZone.Sucction);
                }
            }

            // After any swap, pressure is kept at zero or above and suction at zero or below. A
            // zone with pressure -100 and suction -500 ends as 0 and -500.
            foreach (var windZone in windInput)
            {
                if (windZone.Pressure < 0)
                {
                    windZone.Pressure = 0;
                }

                if (windZone.Sucction > 0)
                {
                    windZone.Sucction = 0;
                }
            }
            return windInput;
        }
    }
}
