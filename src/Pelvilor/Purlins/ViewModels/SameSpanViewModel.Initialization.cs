/*
 * Sets up the default input state for a same-span purlin design and brings snow-load results from
 * the snow dialog back into that state. InitializeViewModel fills country-dependent defaults,
 * including one wind zone in each list, which BuildLoadVector later reads by index. ApplySnowLoad
 * builds a load vector from the current zone, snow and uplift values and picks the governing
 * combination. It then opens the snow dialog with that combination and, on confirmation, writes
 * the dialog's results into the snow, drift and overlapping-width fields before raising change
 * notifications. The backing field loadWidth2 is shared by LoadWidthOrigin and ApplySnowLoad,
 * which falls back to LoadWidth when it is negative.
 */
using Pelvilor.CalcController.Combinations;
using Pelvilor.ClimaLoads.Services;
using Pelvilor.Common;
using Pelvilor.Common.FireResistance;
using Pelvilor.Common.SandwichPanel;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Snow;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace Pelvilor.Purlins.ViewModels
{
    public sealed partial class SameSpanViewModel : ModuleViewModel<SameSpanData>
    {
        /// <summary>
        /// Resets every input to the defaults for the given country; it must run before
        /// ApplySnowLoad, which depends on the wind-zone lists and SnowLoadParameters created here.
        /// </summary>
        public override void InitializeViewModel(CountryCode countryCode)
        {
            // Loads the Z profiles for the country; a non-empty returned string is shown as an
            // information message, and initialization goes on either way.
            var profileType = ProfilesHelper.InitializeProfiles(ProfilesZ.GetInstance(countryCode), ProfileType.Z, true);

            if (!string.IsNullOrEmpty(profileType))
            {
                var result = Pelvilor.Common.MessageBox.Show(profileType, string.Empty, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }

            ItemModelType = ModelTypes.PurlinProject;

            CountryCode = countryCode;
            // The settings object is assigned here because OverlapElongation is written on it near
            // the end of this method.
            CalculationSettings = GetCalculationSettings(CountryCode);
            System = TalvedexSystem.Butt;

            RaisePropertiesChanged(nameof(CalculationSettings));
            PurlinStability = StabilityRestriction.None;
            SpanLength = 6;
            OverlappingWidth = 1;
            SteelGrade = SteelGrades.GetDefault(countryCode);
            Alpha = AlphaFactors.GetDefault(countryCode);
            // Converts 15 degrees to radians, about 0.2618.
            GammaRoofHeightReduction = 15 * Math.PI / 180;
            ProjectSpacing = 5;
            SelectedSandwichPanelStress = SandwichPanelViewModel.GetDefault(StabilityRestriction.Stress);
            SelectedSandwichPanelSystem = SandwichPanelViewModel.GetDefault(StabilityRestriction.System);
            var loadsType = LoadViewModel.CreateForCountry(countryCode);

            LoadCustom = new List<LoadForce>();
            // The zone and uplift fields take the country's load-type values in this fixed
            // pairing: dead, supplementary and imposed load, then wind pressure and wind uplift.
            WpZone1 = loadsType.DeadLoad;
            WpZone2 = loadsType.SupplementaryLoad;
            WpZone3 = loadsType.ImposedLoad;
            SnowLoad = loadsType.SnowLoad;
            WpZone2Uplift = loadsType.WindPressure;
            WpZone3Uplift = loadsType.WindUplift;
            Struts = Struts.S0;

            //Fire
            FireResistanceData = FireResistanceViewModel.GetDefault(countryCode);
            // The three entries are identical; WindPressure and WindUplift are read at this point,
            // so they hold whatever those properties carry before the rest of this method runs.
            ExtendedData = new[]
            {
                new SameSpanDataExtended
                {
                    DoubleProfile = false, StrutsCount = 0, WindPressure = WindPressure, WindUplift = WindUplift
                },
                new SameSpanDataExtended
                {
                    DoubleProfile = false, StrutsCount = 0, WindPressure = WindPressure, WindUplift = WindUplift
                },
                new SameSpanDataExtended
                {
                    DoubleProfile = false, StrutsCount = 0, WindPressure = WindPressure, WindUplift = WindUplift
                }
            };

            // The drift starts as the country's plain snow load spread over the default
            // overlapping width of 1.
            SnowDrifts = new SnowDrifts();
            SnowDrifts.Value = loadsType.SnowLoad;
            SnowDrifts.Length = OverlappingWidth;
            IsAutomaticInput = false;
            // For CZ both accidental snow cases are switched on and locked; other countries start
            // with both unlocked and a fresh SnowLoad left as constructed.
            if (CountryCode == CountryCode.CZ)
            {
                IsSnowLoadAcc1Locked = true;
                IsSnowLoadAcc2Locked = true;
                SnowLoadParameters = new SnowLoad();
                SnowLoadParameters.IsSnowLoadAcc2 = true;
                SnowLoadParameters.IsSnowLoadAcc1 = true;
            }
            else
            {
                SnowLoadParameters = new SnowLoad();
                IsSnowLoadAcc1Locked = false;
                IsSnowLoadAcc2Locked = false;
            }

            //Configuration of the map according to the countryCode
            var snowRegionProvider = new SnowRegionProvider(CountryCode);
            // Has to follow both branches above, because it fills defaults into the
            // SnowLoadParameters object they assign.
            snowRegionProvider.SetDefault(SnowLoadParameters);

            SnowDriftsZoneA = new SnowDrifts();
            SnowDriftsZoneA.Value = loadsType.SnowLoad;
            SnowDriftsZoneA.Length = OverlappingWidth;

            SnowDriftsZoneB = new SnowDrifts();
            SnowDriftsZoneB.Value = loadsType.SnowLoad;
            SnowDriftsZoneB.Length = OverlappingWidth;

            // Both lists are seeded with one zone using the wind uplift value; BuildLoadVector
            // reads WindZonesUplift[0], so that list must not be left empty.
            WindZones = new List<WindZone>();
            WindZones.Add(new WindZone() 
            { Length = OverlappingWidth, Value = loadsType.WindUplift });

            WindZonesUplift = new List<WindZone>();
            WindZonesUplift.Add(new WindZone() 
            { Length = OverlappingWidth, Value = loadsType.WindUplift });
            

            WindZonesCountValue = 1;
            WindZonesSelectedIndexValue = 1;
            numberOfWindZonesPressure2 = numberOfWindZonesUplift2 = 1;

            IsSelfWeight = LogInitialization = true;
            IsWind = false;
            IsSnow = false;
            DisableF120F240Sheathing = true;

            // This copies from CalculationSettings, which must already be assigned above.
            CalculationSettings.OverlapElongation = CalculationSettings.SelsalixElongation;

            // Runs last, once the country code and structure are fixed.
            CombinationsAndLoadCases = CombinationGenerator.InitCombinationsAndLoadCases(countryCode, CombinationStructure.Roof);
        }

        /// <summary>
        /// Ignores countryCode and always returns SameSpanDataCalculationSettings.Default.
        /// </summary>
        private static SameSpanDataCalculationSettings GetCalculationSettings(CountryCode countryCode)
        {
            return SameSpanDataCalculationSettings.Default;
        }

        public double LoadWidthOrigin
        {
            get => loadWidth;
            set
            {
                // The early return compares against loadWidth2, so assigning the stored value
                // again raises no notification and leaves OverlappingWidth untouched.
                if (loadWidth2 == value)
                {
                    return;
                }

                // After storing the value, the overlapping width is kept equal to it and the
                // source-changed handler is told about LoadWidthOrigin.
                var result = Set(nameof(LoadWidthOrigin), ref loadWidth2, value);
                OverlappingWidth = loadWidth2;
                OnSourcePropertyChanged2(this, new PropertyChangedEventArgs(nameof(LoadWidthOrigin)));
            }
        }

        /// <summary>
        /// Load parameter for Roof is concrete list
        /// </summary>
        /// <returns>Array of parameters</returns>
        private IList<double> BuildLoadVector()
        {
            // Builds nine slots: slots 0, 4, 7 and 8 are always 0, slots 1 to 3 are the three zone
            // loads, slot 5 is the snow load and slot 6 is the larger of the first uplift zone and
            // the first entry of WindZonesUplift2 (0 when that list is null or empty). For
            // example, a first uplift value of -0.5 with no second list gives max(-0.5, 0) = 0 in
            // slot 6.
            return new[]
            {
                0, WpZone1, WpZone2, WpZone3, 0, SnowLoad,
                Math.Max(WindZonesUplift[0].Value,
                    WindZonesUplift2 != null && WindZonesUplift2.Any() ? WindZonesUplift2[0].Value : 0),
                0, 0
            };
        }

        /// <summary>
        /// Works out the governing non-snow load, opens the snow dialog with it and, if the dialog
        /// returns a result, copies that result into this view model; the type argument selects the
        /// dialog's starting tab.
        /// </summary>
        private void ApplySnowLoad(ActionType type)
        {
            var dialogService = ServiceLocator.GetInstance<IDialogService>();

            // A negative stored width stands for no value yet, so the current LoadWidth is passed
            // to the dialog instead.
            if (loadWidth2 < 0)
            {
                loadWidth2 = LoadWidth;
            }

            var snowLoadEnvelope = CombiProvider.GetRoofCombiProvider(CountryCode);
            var wpCalc1 = 1f;
            // Requests combinations for the snow-with-half-wind situation, with a Psi0 factor of
            // 1.
            var combiSettings = new CombiProvider.CombiSettings
            {
                LoadSituation = LoadSituationType.SnowAnd50Wind,
                Psi0 = wpCalc1
            };


            var multipliers = BuildLoadVector();
            // The envelope must hold at least one combination, since the first one is read without
            // a check; only the first three are compared.
            var envelope = snowLoadEnvelope.GetSpecialUdpCombinations(combiSettings);
            var set = envelope[0];
            var envelopeValue = CombiProvider.Evaluate(multipliers, set);
            var snowLoadQ = set[5];

            // Keeps the combination with the highest evaluated value, plus its snow factor from
            // slot 5; the strict comparison keeps the earlier set on ties. For example, values 8,
            // 11 and 9 select the second set.
            if (envelope.Count > 1)
            {
                set = envelope[1];
                if (envelopeValue < CombiProvider.Evaluate(multipliers, set))
                {
                    envelopeValue = CombiProvider.Evaluate(multipliers, set);
                    snowLoadQ = set[5];
                }

                if (envelope.Count > 2)
                {
                    set = envelope[2];
                    if (envelopeValue < CombiProvider.Evaluate(multipliers, set))
                    {
                        envelopeValue = CombiProvider.Evaluate(multipliers, set);
                        snowLoadQ = set[5];
                    }
                }
            }

            // Removes the snow part from the chosen value, so snow is passed on separately as its
            // factor. For example, a value of 10 with factor 1.5 and SnowLoad 4 leaves 4.
            envelopeValue -= snowLoadQ * SnowLoad;
            var isDepsWithTwoMembers = false;
            // The two-member flag is true only for a DEPSWithTwoMembers roof whose purlin is not
            // hooked to trapezoid sheeting.
            if (!PurlinHookedToTrapezoidSheeting && RoofType == RoofType.DEPSWithTwoMembers) isDepsWithTwoMembers = true;
            SnowLoadParameters.RoofAngle = roofAngle;
            // Opens tab 0 for SnowLoadBasic and tab 2 for any other action type.
            var snowLoadViewModel = dialogService.ShowSnowModuleDialog(ViewState.Roof, type == ActionType.SnowLoadBasic ? 0 : 2,
                CountryCode, loadWidth2, SnowLoadParameters, IsSnowLoadAc, IsSnowLoadAcc_2, envelopeValue,  snowLoadQ, isDepsWithTwoMembers);

            // A null result means the dialog was closed without a result, and then nothing in this
            // view model changes.
            if (snowLoadViewModel != null)
            {
                // The logged action name is SnowLoadBasic for every action type, and the label is
                // the current number of purlin projects.
                var properties = new CLogEventInformation
                {
                    EventAction = nameof(ActionType.SnowLoadBasic),
                    EventLabel = Model.PurlinProjects.Count.ToString(),
                    StabilityRestriction = model.PurlinStability,
                    SnowModule = snowLoadViewModel.SnowTypeLoading,
                    ExtendedInput = model.IsExtendedInput
                };
                LogEventInformationC(properties);
                // The accidental-case locks follow the flags chosen in the dialog, and acc1 also
                // sets IsSnowLoadAcc1Enabled.
                IsSnowLoadAcc1Locked = IsSnowLoadAcc1Enabled = snowLoadViewModel.IsSnowLoadAcc1;
                IsSnowLoadAcc2Locked = snowLoadViewModel.IsSnowLoadAcc2;

                // The dialog's view model replaces the stored snow parameters, so the roof-angle
                // check below runs against the new values.
                SnowLoadParameters = snowLoadViewModel;

                ValidateRoofAngleRules();

                if (snowLoadViewModel.SnowTypeLoading == SnowTypeLoading.Drifts)
                {
                    //In this case the Results must be taken from the Drifts Object
                    var max = snowLoadViewModel.SnowLoadResults.PurlinsSnowResult.Count;

                    if (snowLoadViewModel.SnowLoadResultsAcc_1 != null)
                    {
                        max = Math.Max(max, snowLoadViewModel.SnowLoadResultsAcc_1.PurlinsSnowResult.Count);
                    }

                    if (snowLoadViewModel.SnowLoadResultsAcc_2 != null)
                    {
                        max = Math.Max(max, snowLoadViewModel.SnowLoadResultsAcc_2.PurlinsSnowResult.Count);
                    }

                    // SelectedIndex is 1-based, and 0 leaves every value unchanged. An index past
                    // the end of a result list falls back to its last entry: with 4 results, index
                    // 2 reads entry 1, while indices 4 and 7 both read entry 3.
                    if (snowLoadViewModel.SelectedIndex > 0)
                    {
                        if (snowLoadViewModel.SelectedIndex < snowLoadViewModel.SnowLoadResults.PurlinsSnowResult.Count)
                        {
                            var item = snowLoadViewModel.SnowLoadResults.PurlinsSnowResult[
                                snowLoadViewModel.SelectedIndex - 1];
                            // Only the main snow load is rounded to a whole number; the accidental
                            // values below keep their fractions.
                            SnowLoad = Math.Round(item.si_1, 0);
                            OverlappingWidth = item.Distance;
                            IsAutomaticInput = false;
                            // OverlappingWidth was set directly, so LoadWidthOrigin is announced
                            // separately for bindings to refresh.
                            RaisePropertyChanged(nameof(LoadWidthOrigin));
                        }
                        else
                        {
                            var item = snowLoadViewModel.SnowLoadResults.PurlinsSnowResult[
                                snowLoadViewModel.SnowLoadResults.PurlinsSnowResult.Count - 1];
                            SnowLoad = Math.Round(item.si_1, 0);
                            OverlappingWidth = item.Distance;
                            IsAutomaticInput = false;
                            RaisePropertyChanged(nameof(LoadWidthOrigin));
                        }

                        // Each accidental result list is clamped against its own length, so the
                        // three lists may use different entries for the same SelectedIndex.
                        if (snowLoadViewModel.SnowLoadResultsAcc_1 != null)
                        {
                            if (snowLoadViewModel.SelectedIndex <
                                snowLoadViewModel.SnowLoadResultsAcc_1.PurlinsSnowResult.Count)
                            {
                                var item = snowLoadViewModel.SnowLoadResultsAcc_1.PurlinsSnowResult[
                                    snowLoadViewModel.SelectedIndex - 1];
                                SnowLoadAcc1 = item.si_1;
                                IsAutomaticInputAcc1 = false;
                            }
                            else
                            {
                                var item = snowLoadViewModel.SnowLoadResultsAcc_1.PurlinsSnowResult[
                                    snowLoadViewModel.SnowLoadResultsAcc_1.PurlinsSnowResult.Count - 1];
                                SnowLoadAcc1 = item.si_1;
                                IsAutomaticInputAcc1 = false;
                            }
                        }

                        if (snowLoadViewModel.SnowLoadResultsAcc_2 != null)
                        {
                            if (snowLoadViewModel.SelectedIndex <
                                snowLoadViewModel.SnowLoadResultsAcc_2.PurlinsSnowResult.Count)
                            {
                                var item = snowLoadViewModel.SnowLoadResultsAcc_2.PurlinsSnowResult[
                                    snowLoadViewModel.SelectedIndex - 1];
                                SnowLoadAcc2 = item.si_1;
                                IsAutomaticInputAcc2 = false;
                            }
                            else
                            {
                                var item = snowLoadViewModel.SnowLoadResultsAcc_2.PurlinsSnowResult[
                                    snowLoadViewModel.SnowLoadResultsAcc_2.PurlinsSnowResult.Count - 1];
                                SnowLoadAcc2 = item.si_1;
                                IsAutomaticInputAcc2 = false;
                            }
                        }
                    }
                }
                else if (snowLoadViewModel.SnowTypeLoading == SnowTypeLoading.Basic)
                {
                    //We take the basic results
                    SnowLoad = Math.Round(snowLoadViewModel.SnowLoadResults.Drifts_s1, 0);
                    // Basic results always end with manual input mode, so the drift fields are not
                    // treated as automatic.
                    if (IsAutomaticInput)
                    {
                        IsAutomaticInput = false;
                    }

                    // The accidental result objects are read whenever their flags are set in the
                    // dialog.
                    if (snowLoadViewModel.IsSnowLoadAcc1)
                    {
                        SnowLoadAcc1 = snowLoadViewModel.SnowLoadResultsAcc_1.Drifts_s1;
                        IsAutomaticInputAcc1 = false;
                    }

                    if (snowLoadViewModel.IsSnowLoadAcc2)
                    {
                        SnowLoadAcc2 = snowLoadViewModel.SnowLoadResultsAcc_2.Drifts_s1;
                        IsAutomaticInputAcc2 = false;
                    }
                }
                else
                {
                    //We take Advanced Results
                    SnowLoad = Math.Round(snowLoadViewModel.SnowLoadResults.Drifts_s1, 0);
                    // Advanced results also carry the drift peak and its length, and mark the
                    // input as automatic so that those values are used.
                    SnowDrifts.Value = snowLoadViewModel.SnowLoadResults.Drifts_s2;
                    SnowDrifts.Length = snowLoadViewModel.SnowLoadResults.Drifts_Lc;
                    IsAutomaticInput = true;

                    if (snowLoadViewModel.IsSnowLoadAcc1)
                    {
                        SnowLoadAcc1 = snowLoadViewModel.SnowLoadResultsAcc_1.Drifts_s1;
                        SnowDriftsZoneA.Value = snowLoadViewModel.SnowLoadResultsAcc_1.Drifts_s2;
                        SnowDriftsZoneA.Length = snowLoadViewModel.SnowLoadResultsAcc_1.Drifts_Lc;
                        IsAutomaticInputAcc1 = true;
                    }

                    if (snowLoadViewModel.IsSnowLoadAcc2)
                    {
                        SnowLoadAcc2 = snowLoadViewModel.SnowLoadResultsAcc_2.Drifts_s1;
                        SnowDriftsZoneB.Value = snowLoadViewModel.SnowLoadResultsAcc_2.Drifts_s2;
                        SnowDriftsZoneB.Length = snowLoadViewModel.SnowLoadResultsAcc_2.Drifts_Lc;
                        IsAutomaticInputAcc2 = true;
                    }
                }

                // Notifications are raised for the wind zone lists as well, even though this
                // method does not change them.
                RaisePropertyChanged(nameof(WindZones));
                RaisePropertyChanged(nameof(WindZonesUplift));
                RaisePropertyChanged(nameof(SnowLoad));
                RaisePropertyChanged(nameof(SnowLoadParameters));
            }
        }
    }
}
