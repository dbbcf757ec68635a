/*
 * Part of the same-span purlin view model. It opens modal dialogs for load forces, sandwich panel
 * data and load combinations, and writes accepted results back into the model. It also builds the
 * ordered list of load-case types that the combination dialog offers. Per-bay properties (double
 * profile, profile, strut count, wind pressure) read and write slots 0, 1 and 2 of ExtendedData.
 * The ProfileDepth value drives the filtered Profiles0 view and the default profile picked for
 * each empty slot.
 */
using Instances;
using Prism.Commands;
using Prism.Ioc;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Combinations;
using Pelvilor.Common;
using Pelvilor.ClimaLoads.Services;
using Pelvilor.Common.LoadForces;
using Pelvilor.Common.Tabs;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Pelvilor.Purlins.Views;
using Pelvilor.Resources.Properties;
using Syncfusion.XlsIO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Pelvilor.DataModel.Snow;

namespace Pelvilor.Purlins.ViewModels
{
    public sealed partial class SameSpanViewModel : ModuleViewModel<SameSpanData>
    {
        /// <summary>
        /// Edits the load forces in a modal dialog. On OK, the edited rows replace LoadForces,
        /// ForcesWasChanged is set, and cached check results are dropped; Cancel leaves the stored
        /// forces untouched.
        /// </summary>
        private void LoadForce()
        {

            // True when the command-line arguments contain "DoubleProfile"; it is passed to the
            // dialog's view model as its third argument.
            var data = CommandLineArgs.Contains("DoubleProfile");
            IList<TypeOfUILoadCase> typesOfUILoadCases = null;
            // The two lists differ only in their fourth entry: CzBratislava offers TAcces where
            // other countries offer TAtticLivingRoom_CH.
            if (CountryCode == CountryCode.CzBratislava)
            {
                typesOfUILoadCases = new List<TypeOfUILoadCase>
                {
                    TypeOfUILoadCase.TAtticStorage_ST,
                    TypeOfUILoadCase.TAtticStorageNot_ST,
                    TypeOfUILoadCase.TAtticOffice_ST,
                    TypeOfUILoadCase.TAcces,
                    TypeOfUILoadCase.TAtticStorageNot_ST,
                    TypeOfUILoadCase.TRoofAccess,
                    TypeOfUILoadCase.TAttic_H18
                };
            }
            else
            {
                typesOfUILoadCases = new List<TypeOfUILoadCase>
                {
                    TypeOfUILoadCase.TAtticStorage_ST,
                    TypeOfUILoadCase.TAtticStorageNot_ST,
                    TypeOfUILoadCase.TAtticOffice_ST,
                    TypeOfUILoadCase.TAtticLivingRoom_CH,
                    TypeOfUILoadCase.TAtticStorageNot_ST,
                    TypeOfUILoadCase.TRoofAccess,
                    TypeOfUILoadCase.TAttic_H18
                };
            }

            // A null LoadForces is replaced by an empty list so the dialog always receives a list;
            // the two trailing flags are passed as given.
            var viewModel = new LoadForcesViewModel(
                LoadForces ?? new List<LoadForce>(),
                BayLength,
                data,
                CountryCode,
                typesOfUILoadCases,
                false,
                true);

            var dialog = new DialogWindow(false, false) {
                Width = 900,
                Height = 600,
                Button = MessageBoxButton.OKCancel,
                Title = Resources.Properties.Resources.LoadForcesTitle,
                Content = new LoadForcesView { DataContext = viewModel }
            };
               

            // ShowDialog returns a nullable bool, so only an explicit true (OK) applies the edits;
            // false and null both discard them.
            if (dialog.ShowDialog() == true)
            {
                var preResults = new List<LoadForce>();
                // Each edited row may expand into several LoadForce items through AddRange, so
                // preResults can hold more items than there were rows.
                foreach (var loads in viewModel.LoadForces)
                {
                    preResults.AddRange(loads.ToLoadForce());
                }

                LoadForces = preResults;
                ForcesWasChanged = true;
                // Clearing checkResults drops results computed from the previous forces, and
                // ServiceAccess is re-raised so bindings re-read it after the change.
                checkResults = null;
                RaisePropertyChanged(nameof(ServiceAccess));
            }

            // Runs after both OK and Cancel; on OK the applied forces were already collected into
            // preResults, a list created in this method.
            viewModel.LoadForces.Clear();
        }

        /// <summary>
        /// Opens the sandwich panel dialog for the data set that matches the current purlin
        /// stability. Error validation is switched off while the dialog is open and switched back
        /// on afterwards.
        /// </summary>
        private void EditData()
        {
            var dialogService = ServiceLocator.GetInstance<IDialogService>();
            DisableErrorsValidation();

            // Only StabilityRestriction.AC selects the MW data; every other value selects PUR. The
            // write-back below uses the same test, so the edited data returns to the slot it came
            // from.
            SandwichPanelData sandwichPanelData = PurlinStability != StabilityRestriction.AC
                ? SandwichPanelDataPUR
                : SandwichPanelDataMW;

            // A null result means the dialog was dismissed; then nothing is logged or stored.
            var newData = dialogService.ShowSandwichPanelDialog(sandwichPanelData);
            if (newData != null)
            {
                LogEventInformationC(new CLogEventInformation
                        {
                            EventAction = "SameSpanSandwich",
                            EventLabel = model.PurlinStability.ToString(),
                            StabilityRestriction = model.PurlinStability
                        });
                
                if (PurlinStability == StabilityRestriction.AC)
                    SandwichPanelDataMW = newData;
                else
                    SandwichPanelDataPUR = newData;
            }

            EnableErrorsValidation();
        }

        /// <summary>
        /// Points the tab's help topic at the page for the selected system. With no TabPageContext
        /// it does nothing, and a value outside the four listed cases leaves HelpTopic unchanged.
        /// </summary>
        private void SelectSystem(TalvedexSystem value)
        {
            if (TabPageContext == null)
            {
                return;
            }
                

            switch (value)
            {
                case TalvedexSystem.MC:
                    TabPageContext.HelpTopic = "LP_Purlins_Systems_MC.htm";
                    break;
                case TalvedexSystem.Z500:
                    TabPageContext.HelpTopic = "LP_Purlins_System_Z500.htm";
                    break;
                case TalvedexSystem.Z300:
                    TabPageContext.HelpTopic = "LP_Purlins_Systems_Z300.htm";
                    break;
                case TalvedexSystem.Default:
                    TabPageContext.HelpTopic = "LP_Purlins_Systems_General.htm";
                    break;
            }
        }

        /// <summary>
        /// Returns the same CombinationsAndLoadCases object that CombinationSettings hands to the
        /// dialog under the Roof key.
        /// </summary>
        public override CombinationsAndLoadCases GetCombinationData() => CombinationsAndLoadCases;

        /// <summary>
        /// Shows the combination dialog for the roof structure using the full load-case list. When
        /// the dialog is accepted, it hides service access, clears the service access load, and
        /// copies the returned altitude and SK flags back into the model.
        /// </summary>
        public override void CombinationSettings()
        {
            var model = GetModel();

            IDictionary<CombinationStructure, CombinationsAndLoadCases> combinationsAndLoadCases
                = new Dictionary<CombinationStructure, CombinationsAndLoadCases>();

            var dialogService = ServiceLocator.GetInstance<IDialogService>();

            // Only the Roof structure is registered, matching the structure argument of the dialog
            // call.
            combinationsAndLoadCases.Add(CombinationStructure.Roof, CombinationsAndLoadCases);

            // Altitude is read before GetTypesOfLoadCases fills in a default SnowData. So when the
            // model has no snow data, the dialog starts at 400 and not at the default's altitude.
            var altitude = 400.0;
            if (model.SnowData != null)
            {
                altitude = model.SnowData.Altitude;
            }

            var loadCaseSettings = new LoadCaseSettings
            {
                Altitude = altitude,
                OneRoofBuilding_SK = model.CombinationsAndLoadCases.OneRoofBuilding_SK,
                Psi1AndPsi2_SK = model.CombinationsAndLoadCases.Psi1AndPsi2_SK,
                DeflectionDirection = DeflectionDirection.Vertical
            };

            IList<TypeOfLoadCase> typesOfLoadCases = GetTypesOfLoadCases(false, model);

            // loadCaseSettings is passed by ref, so the values copied back below are the ones the
            // dialog left in it. A false return means the dialog was not accepted, and nothing
            // changes.
            if (dialogService.ShowCombinationDialog(
                model.CountryCode,
                Resources.Properties.Resources.TabPurlins,
                ref loadCaseSettings,
                typesOfLoadCases,
                combinationsAndLoadCases,
                CombinationStructure.Roof))
            {
                ServiceAccess = Visibility.Collapsed;

                ServiceAccessLoad = null;

                // With no SnowData the returned altitude is not stored, but the SK flags below are
                // still applied.
                if(SnowData != null)
                {
                    SnowData.Altitude = loadCaseSettings.Altitude;
                }
                model.CombinationsAndLoadCases.OneRoofBuilding_SK = loadCaseSettings.OneRoofBuilding_SK;
                model.CombinationsAndLoadCases.Psi1AndPsi2_SK = loadCaseSettings.Psi1AndPsi2_SK;

                RaisePropertyChanged(nameof(CombinationsAndLoadCases));
            }
        }

        /// <summary>
        /// Builds the load-case types offered to the combination dialog. Order matters, since it is
        /// the order they are added in. Call this with isWind = false to get the full set: both
        /// snow cases (SN1, SN2), accidental snow, and the fixed 201/209/210 cases. Call it with isWind =
        /// true to get the one snow case that matches the altitude, plus the PF cases available for
        /// the stored load forces. This method also mutates the model by filling in default
        /// SnowData when none exists.
        /// </summary>
        private static IList<TypeOfLoadCase> GetTypesOfLoadCases(bool isWind, SameSpanData model)
        {
            // These five cases lead every result, followed by UserLoad3 (CzBratislava only) and
            // ImposedLoadAcces. Example for Cz with isWind false: 5 base, Acces, SN1, SN2, SAd1,
            // SAd2, WPr, WUr, then six fixed cases, giving 18 entries. For CzBratislava with
            // isWind false: 5 base, UserLoad3, Acces, SAd1, WPr, WUr, six fixed and four 401
            // cases, giving 20 entries.
            var typesOfLoadCases = new List<TypeOfLoadCase>
            {
                TypeOfLoadCase.SW, TypeOfLoadCase.DLr, TypeOfLoadCase.AL,
                TypeOfLoadCase.ImposedLoadBearingConstructions,
                TypeOfLoadCase.ILe
            };

            if (model.CountryCode == CountryCode.CzBratislava)
            {
                typesOfLoadCases.Add(TypeOfLoadCase.UserLoad3);
            }

            typesOfLoadCases.Add(TypeOfLoadCase.ImposedLoadAcces);
            // Defaults are filled in before the altitude test below, so that test never reads a
            // null SnowData; the change persists on the passed model.
            if (model.SnowData == null)
            {
                var snowRegionProvider = new SnowRegionProvider(model.CountryCode);
                model.SnowData = new SnowLoad();
                snowRegionProvider.SetDefault(model.SnowData);
            }
            // CzBratislava gets no SN1 or SN2 in either mode.
            if (model.CountryCode != CountryCode.CzBratislava)
            {
                if (isWind)
                {
                    // The bound is strict: an altitude of 999 selects SN1 and 1000 selects SN2.
                    if (model.SnowData.Altitude < 1000)
                    {
                        typesOfLoadCases.Add(TypeOfLoadCase.SN1);
                    }
                    else
                    {
                        typesOfLoadCases.Add(TypeOfLoadCase.SN2);
                    }
                }
                else
                {
                    typesOfLoadCases.Add(TypeOfLoadCase.SN1);
                    typesOfLoadCases.Add(TypeOfLoadCase.SN2);
                }
            }


            // Without wind, SAd1 is always added; with wind, it is added only when IsSnowLoadAc is
            // set. SAd2 is added only for Cz.
            if (model.IsSnowLoadAc  || !isWind)
            {
                typesOfLoadCases.Add(TypeOfLoadCase.SAd1);
                if (model.CountryCode == CountryCode.Cz)
                {
                    typesOfLoadCases.Add(TypeOfLoadCase.SAd2);
                }
            }

            typesOfLoadCases.Add(TypeOfLoadCase.WPr);

            typesOfLoadCases.Add(TypeOfLoadCase.WUr);

            if (isWind)
            {
                // In the wind variant, the PF cases derived from the country and the stored load
                // forces take the place of the fixed 201/209/210 cases.
                foreach (var loadCase in ExtensionPF.GetAvailablePFLoadCases(model.CountryCode, model.LoadForces))
                {
                    typesOfLoadCases.Add(loadCase);
                }
            }
            else
            {
                typesOfLoadCases.Add(TypeOfLoadCase.Load201a);
                typesOfLoadCases.Add(TypeOfLoadCase.Load201b);
                typesOfLoadCases.Add(TypeOfLoadCase.Load201c);
                typesOfLoadCases.Add(TypeOfLoadCase.Load210a);
                typesOfLoadCases.Add(TypeOfLoadCase.Load210b);
                typesOfLoadCases.Add(TypeOfLoadCase.Load209a);
                if (model.CountryCode == CountryCode.CzBratislava)
                {
                    typesOfLoadCases.Add(TypeOfLoadCase.Load401a);
                    typesOfLoadCases.Add(TypeOfLoadCase.Load401b);
                    typesOfLoadCases.Add(TypeOfLoadCase.Load401c);
                    typesOfLoadCases.Add(TypeOfLoadCase.Load401d);
                }
            }

            return typesOfLoadCases;
        }

        /// <summary>
        /// Returns the user-combination notice only when a CombinationsAndLoadCases object exists
        /// and its UserCombinations flag is set; otherwise it returns an empty string.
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
        /// Each per-bay setter here compares the new value with the current one first and returns
        /// without raising a notification when they are equal.
        /// </summary>
        public bool DoubleProfile0
        {
            // These properties index ExtendedData at 0 to 2, so ExtendedData must hold at least three
            // entries.
            get { return ExtendedData[0].DoubleProfile; }
            set
            {
                if (DoubleProfile0 == value)
                {
                    return;
                }

                ExtendedData[0].DoubleProfile = value;
                RaisePropertyChanged(() => DoubleProfile0);
            }
        }

        public bool DoubleProfile1
        {
            get { return ExtendedData[1].DoubleProfile; }
            set
            {
                if (DoubleProfile1 == value)
                {
                    return;
                }

                ExtendedData[1].DoubleProfile = value;

                RaisePropertyChanged(() => DoubleProfile1);
            }
        }

        public bool DoubleProfile2
        {
            get { return ExtendedData[2].DoubleProfile; }
            set
            {
                if (DoubleProfile2 == value)
                {
                    return;
                }

                ExtendedData[2].DoubleProfile = value;

                RaisePropertyChanged(() => DoubleProfile2);
            }
        }

        /// <summary>
        /// Unlike Profile1 and Profile2, a change here also notifies Profile12 and ProfileDepth and
        /// raises two cached source-change events.
        /// </summary>
        public string Profile0
        {
            get { return ExtendedData[0].Profile; }
            set
            {
                // Ordinal comparison, so values that differ only in case count as a change.
                if (string.Equals(Profile0, value, StringComparison.Ordinal))
                {
                    return;
                }

                ExtendedData[0].Profile = value;

                RaisePropertiesChanged(nameof(Profile0), "Profile12", nameof(ProfileDepth));

                OnSourcePropertyChanged2(this, PropertyChangeCache.ChangedArgs2);
                OnSourcePropertyChanged2(this, PropertyChangeCache.ChangedArgs4);
            }
        }

        public string Profile1
        {
            get { return ExtendedData[1].Profile; }
            set
            {
                if (string.Equals(Profile1, value, StringComparison.Ordinal))
                {
                    return;
                }

                ExtendedData[1].Profile = value;

                RaisePropertyChanged(() => Profile1);
            }
        }

        public string Profile2
        {
            get { return ExtendedData[2].Profile; }
            set
            {
                if (string.Equals(Profile2, value, StringComparison.Ordinal))
                {
                    return;
                }

                ExtendedData[2].Profile = value;

                RaisePropertyChanged(() => Profile2);
            }
        }

        /// <summary>
        /// The selected depth is stored in emptyText. Setting it re-filters Profiles0 and then
        /// fills any empty profile slot with the filtered key whose first two numbers are closest
        /// together.
        /// </summary>
        public string ProfileDepth
        {
            get { return emptyText; }
            set
            {
                if (string.Equals(emptyText, value, StringComparison.Ordinal))
                {
                    return;
                }

                Set(() => ProfileDepth, ref emptyText, value);

                // Refresh must run before the search below, so that the search sees keys filtered
                // for the new depth.
                Profiles0.Refresh();

                // Each key must have at least two space-separated numbers, or the parse throws.
                // Example: for "10 12" and "10 15" the distances are 2 and 5, so "10 12" is
                // chosen. If the filter leaves no keys, FirstOrDefault gives null, and empty slots
                // stay null.
                var firstProfile = Profiles0.Cast<string>().OrderBy(
                    s =>
                    {
                        var parts = s.Split(' ');
                        return Math.Abs(float.Parse(parts[1]) - float.Parse(parts[0]));
                    }).FirstOrDefault();

                // Only slots that are still null are filled, so existing selections survive a
                // depth change. Assigning Profile0 through its setter also triggers that setter's
                // extra notifications.
                if (Profile0 == null)
                {
                    Profile0 = firstProfile;
                    RaisePropertyChanged(nameof(Profile0));
                }

                if (Profile1 == null)
                {
                    Profile1 = firstProfile;
                    RaisePropertyChanged(nameof(Profile1));
                }

                if (Profile2 == null)
                {
                    Profile2 = firstProfile;
                    RaisePropertyChanged(nameof(Profile2));
                }

                OnSourcePropertyChanged2(this, PropertyChangeCache.ChangedArgs1);
                OnSourcePropertyChanged2(this, PropertyChangeCache.ChangedArgs2);
                OnSourcePropertyChanged2(this, PropertyChangeCache.ChangedArgs3);
            }
        }

        /// <summary>
        /// Built once from the first three characters of each profile key, with duplicates removed,
        /// and cached in namesList; CountryCode is consulted only on that first read. Example: "200
        /// 1.5" and "200 2.0" both yield "200", which is kept once.
        /// </summary>
        public IEnumerable<string> ProfileDepths
        {
            
            get
            {
                if (namesList == null)
                {
                    var profilesZ = ProfilesZ.GetInstance(CountryCode);
                    namesList = profilesZ.Keys.Select(key => new string(key.Take(3).ToArray())).Distinct().ToArray();
                }
                    
                return namesList;
            }
        }

        /// <summary>
        /// A default view over every profile key for the country is created once and filtered by
        /// IsPrefixMatch. The ProfileDepth setter calls Refresh so the filter re-runs.
        /// </summary>
        public ICollectionView Profiles0
        {
            get
            {
                if (collectionView == null)
                {
                    var profilesZ = ProfilesZ.GetInstance(CountryCode);
                    collectionView = CollectionViewSource.GetDefaultView(profilesZ.Keys.ToArray());
                    collectionView.Filter = IsPrefixMatch;
                }

                return collectionView;
            }
        }

        /// <summary>
        /// Builds a new list on each read. The first item has a null value and the short
        /// reinforcement label. It reads the collectionView field directly, so Profiles0 must have
        /// been read first to create it.
        /// </summary>
        public IEnumerable<ListItemData> ReinforceProfiles
        {
            get
            {
                var reinforceProfiles = new List<ListItemData>
                {
                    new ListItemData(null, Resources.Properties.Resources.ReinforceCCShort)
                };

                // TakeWhile stops at the first key that fails IsBeforeOrEqual, so only the leading
                // run of the view's current order is kept, not every matching key.
                reinforceProfiles.AddRange(
                    collectionView.Cast<string>().TakeWhile(IsBeforeOrEqual).
                        Select(pr => new ListItemData(pr, pr))
                    );
                
                return reinforceProfiles;
            }
        }

        public int StrutsCount0
        {
            get { return ExtendedData[0].StrutsCount; }
            set
            {
                if (StrutsCount0 == value)
                {
                    return;
                }

                ExtendedData[0].StrutsCount = value;

                RaisePropertyChanged(() => StrutsCount0);
            }
        }

        public int StrutsCount1
        {
            get { return ExtendedData[1].StrutsCount; }
            set
            {
                if (StrutsCount1 == value)
                {
                    return;
                }

                ExtendedData[1].StrutsCount = value;

                RaisePropertyChanged(() => StrutsCount1);
            }
        }

        public int StrutsCount2
        {
            get { return ExtendedData[2].StrutsCount; }
            set
            {
                if (StrutsCount2 == value)
                {
                    return;
                }

                ExtendedData[2].StrutsCount = value;

                RaisePropertyChanged(() => StrutsCount2);
            }
        }

        /// <summary>
        /// Both bounds are recomputed on every read, with no caching.
        /// </summary>
        public int StrutsCountMax => GetMaxStrutCount();

        public int StrutsCountMin => GetMinStrutCount();

        /// <summary>
        /// Entering a wind pressure by hand in any of the three slots clears calculateWindLoad. An
        /// unchanged value returns early and leaves the flag as it was.
        /// </summary>
        public double WindPressure0
        {
            get { return ExtendedData[0].WindPressure; }
            set
            {
                if (WindPressure0 == value)
                {
                    return;
                }

                ExtendedData[0].WindPressure = value;

                calculateWindLoad = false;

                RaisePropertyChanged(() => WindPressure0);
            }
        }

        public double WindPressure1
        {
            get { return ExtendedData[1].WindPressure; }
            set
            {
                if (WindPressure1 == value)
                {
                    return;
                }

                ExtendedData[1].WindPressure = value;

                calculateWindLoad = false;
                RaisePropertyChanged(() => WindPressure1);
            }
        }

        public double WindPressure2
        {
            get { return ExtendedData[2].WindPressure; }
            set
            {
                if (WindPressure2 == value)
                {
                    return;
                }

                ExtendedData[2].WindPressure = value;

                calculateWindLoad = false;
                RaisePropertyChanged(() => WindPressure2);
            }
        }
    }
}
