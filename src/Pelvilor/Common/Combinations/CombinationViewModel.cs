/*
 * Drives a dialog that edits load combinations for each structure (roof, floor, wall) and each
 * group (ULS, SLS, accidental). OnOpen must run first: it reads the edit arguments and fills the
 * per-structure dictionaries, builds one TypeCombinationsViewModel per structure and group, and
 * builds two navigator levels. Picking a structure item and then a group item sets
 * CurrentCombinationStructure and CurrentCombinationGroup and swaps the shown Combinations.
 * Changes to altitude, the SK options, the formula or the user-mode flag call
 * GenerateDefaultCombination, which asks the generator for defaults and rebuilds all three groups
 * of the current structure. GetResult writes the edited state back into the same argument object
 * and returns it, and in global mode also stores user combinations as XML files.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using PrideZa.Diagnostics;
using PrideZa.Diagnostics.UserEvents;
using Prism.Commands;
using Prism.Mvvm;
using Pelvilor.CalcController.Combinations;
using Pelvilor.Common.Diagnostics;
using Pelvilor.Common.Helpers;
using Pelvilor.Common.Validation;
using Pelvilor.Common.Views;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.Resources.Properties;

namespace Pelvilor.Common.Combinations
{
    using Resources = Pelvilor.Resources.Properties.Resources;

    public class CombinationViewModel : BindableBase, IDataErrorInfo, IDialogWindowViewModel, INotifyDataErrorInfo
    {
        /// <summary>
        /// Only LogEventInformationC writes to this logger, sending the user events built from
        /// CLogEventInformation.
        /// </summary>
        private static readonly IIdeaLogger logger = IdeaDiagnostics.GetLogger("pelvilor.common");
        /// <summary>
        /// Data context of the save-template dialog; OnActionSaveTemplate reads Name after the
        /// dialog closes and uses it both as the stored template name and, after character
        /// replacement, as the file name.
        /// </summary>
        public class TemplateName
        {
            public string Name { get; set; }
        }

        /// <summary>
        /// The INotifyDataErrorInfo event; OnErrorsChanged raises it each time the validator
        /// reports a change, after refreshing HasErrors.
        /// </summary>
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// Created in the constructor for this instance; its ErrorsChanged event is the only path
        /// that updates HasErrors.
        /// </summary>
        private readonly Validator _validator;
        /// <summary>
        /// Edit arguments kept by OnOpen; GetResult and OnActionSaveTemplate write into this same
        /// object, and GetResult returns it as the dialog result.
        /// </summary>
        private CombinationsEditArgs args;
        /// <summary>
        /// Taken from the arguments in OnOpen; the source of default combinations and default load
        /// cases, so GenerateDefaultCombination and the load-case table cannot run before OnOpen.
        /// </summary>
        private ICombinationGenerator combinationGenerator;
        /// <summary>
        /// Set once in OnOpen; it picks the formula texts and the SK-only options, and it becomes
        /// part of the stored file names.
        /// </summary>
        private CountryCode countryCode;
        public CountryCode CountryCode { get { return countryCode; } }
        /// <summary>
        /// In global mode the title is fixed, every structure page is visible, GetResult asks for
        /// confirmation and user combinations are written to disk.
        /// </summary>
        private bool isGlobalSettings;

        /// <summary>
        /// Formula of the current structure and group; some code assigns this field directly
        /// instead of the property so that no regeneration is triggered.
        /// </summary>
        private CombinationsFormula currentCombinationsFormula;
        /// <summary>
        /// Highest Index among all combinations passed in at open; for example ULS indexes up to 5
        /// and SLS up to 12 give 12, and with no combinations it stays 0.
        /// </summary>
        private int maxCombinationIndex;
        public int MaxCombinationIndex
        {
            get
            {
                return this.maxCombinationIndex;
            }
            set
            {
                if (this.maxCombinationIndex == value)
                {
                    return;
                }

                this.maxCombinationIndex = value;
                OnPropertyChanged(nameof(this.MaxCombinationIndex));
            }
        }
        private ICommand actionCommand;
        /// <summary>
        /// The collection shown for the current structure and group; it is the same instance that
        /// the matching TypeCombinationsViewModel holds, so edits made through the UI land there.
        /// </summary>
        private ObservableCollection<CombinationsVM> combinations;
        private CombinationsVM combination;

        /// <summary>
        /// Selected item of the structure navigator; its Id selects the list of group items in
        /// navigatorViewModelTypeCombinationsDictionary.
        /// </summary>
        private NavigatorItemViewModel currentNavigatorViewModelStructure;
        private int currentNavigatorViewModelId;

        /// <summary>
        /// Id of the selected group item: 0 ULS, 1 SLS, 2 accidental, matching the lists built in
        /// OnOpen.
        /// </summary>
        private int currentNavigatorViewModelIdTypeCombinations;
        private NavigatorItemViewModel currentNavigatorViewModelTypeCombinations;


        /// <summary>
        /// Dictionary taken from the arguments and keyed by structure; GenerateDefaultCombination,
        /// template import and the load-case table overwrite its entries, so it must already hold
        /// an entry for each structure that is edited.
        /// </summary>
        private IDictionary<CombinationStructure, CombinationsAndLoadCases> defaultCombination;
        public ObservableCollection<TypeCombinationsViewModel> TypeCombinations = new ObservableCollection<TypeCombinationsViewModel>();

        private CombinationGroup currentCombinationGroup;
        private CombinationStructure currentCombinationStructure;
        private bool hasErrors;
        private bool isVisibleCombinationsFormula1;
        private bool isVisibleCombinationsFormula2;
        /// <summary>
        /// Load cases of the selected combination; LoadCasesInCombiVMFiltered derives the shown
        /// list from it.
        /// </summary>
        private ObservableCollection<LoadCaseInCombiVM> loadCasesInCombiVM;
        /// <summary>
        /// Lazily built cache of the filtered load cases; setting it to null makes the next read of
        /// LoadCasesInCombiVMFiltered rebuild it.
        /// </summary>
        private ObservableCollection<LoadCaseInCombiVM> loadCasesInCombiVMFiltered;
        private LoadCaseInCombiVM loadCaseVM;
        private IList<NavigatorItemViewModel> navigatorViewModelStructure;
        private IList<NavigatorItemViewModel> navigatorViewModelTypeCombinations;
        /// <summary>
        /// Group navigator lists keyed by the structure item Id (0 roof, 1 floor, 2 wall), filled
        /// at the end of OnOpen.
        /// </summary>
        private IDictionary<int, IList<NavigatorItemViewModel>> navigatorViewModelTypeCombinationsDictionary;

        /// <summary>
        /// Two-level lookup from structure to group to view model; OnOpen adds all three structure
        /// keys but fills the groups only for structures present in the arguments, so an inner
        /// dictionary can be empty, which is why callers test Any() or ContainsKey first.
        /// </summary>
        private IDictionary<CombinationStructure, IDictionary<CombinationGroup, TypeCombinationsViewModel>> typeCombinationsAll;

        /// <summary>
        /// Per-structure user-mode flag, holding only structures present in the arguments; indexing
        /// an absent structure throws KeyNotFoundException.
        /// </summary>
        private IDictionary<CombinationStructure, bool> userCombinationsStructure;
        private bool oneRoofBuilding_SK;
        private bool psi1AndPsi2_SK;
        private DeflectionDirection? deflectionDirection;
        /// <summary>
        /// Load case view models per structure, one list shared by all three groups of that
        /// structure.
        /// </summary>
        private IDictionary<CombinationStructure, List<LoadCaseVM>> loadcasesVM = new Dictionary<CombinationStructure, List<LoadCaseVM>>();
        private IList<TypeOfLoadCase> availableLoadCases;
        private double altitude;
        private string resourceKey;
        /// <summary>
        /// Optional callback from the arguments; GenerateDefaultCombination passes it every freshly
        /// generated result before converting it, so the caller can alter generated data.
        /// </summary>
        private Action<CombinationsAndLoadCases> fcePostCreateDefaulAction;
        private string userTemplateName;
        private string validationError;

        /// <summary>
        /// The action command receives a string name that OnAction dispatches; the info command
        /// opens a help page.
        /// </summary>
        public CombinationViewModel()
        {
            _validator = new Validator(this);
            _validator.ErrorsChanged += OnErrorsChanged;
            // CanAction always returns true, so every action stays enabled.
            ActionCommand = new DelegateCommand<string>(OnAction, CanAction);
            InfoCommand = new DelegateCommand(() => Help.ShowHelp("Kombinace.html"));
        }

        public DelegateCommand InfoCommand { get; }

        public ICommand ActionCommand
        {
            get { return actionCommand; }
            private set
            {
                if (Equals(actionCommand, value))
                {
                    return;
                }

                actionCommand = value;
                OnPropertyChanged(nameof(ActionCommand));
            }
        }

        public ObservableCollection<CombinationsVM> Combinations
        {
            get { return combinations; }
            set
            {
                if (Equals(combinations, value))
                {
                    return;
                }

                combinations = value;
                OnPropertyChanged(nameof(Combinations));
            }
        }

        /// <summary>
        /// Selecting a combination shows its load cases; assigning null keeps the load cases of the
        /// previous selection on screen.
        /// </summary>
        public CombinationsVM Combination
        {
            get { return combination; }
            set
            {
                if (Equals(combination, value))
                {
                    return;
                }

                combination = value;
                OnPropertyChanged(nameof(Combination));

                if (combination != null)
                {
                    // Assigning the source raises the filtered property while the old cache is
                    // still set, so the cache is cleared and the event raised again on the next
                    // lines.
                    LoadCasesInCombiVM = combination.LoadCasesInCombiVM;



                    // Clearing the cache makes the getter rebuild the filtered list from the new
                    // combination's load cases on the next read.
                    loadCasesInCombiVMFiltered = null;   
                    RaisePropertyChanged(nameof(LoadCasesInCombiVMFiltered));

                }
            }
        }


        /// <summary>
        /// For the seven listed countries the text depends on the group: ULS, SLS and accidental
        /// each have their own text and any other group falls through the break to the empty
        /// string. Br gets one text for every group and other countries get the empty string.
        /// </summary>
        public string Formula1
        {
            get
            {
                switch (countryCode)
                {
                    case CountryCode.CZ:
                    case CountryCode.SK:
                    case CountryCode.PL:
                    case CountryCode.DE:
                    case CountryCode.RO:
                    case CountryCode.CN:
                    case CountryCode.CEN:
                        switch (CurrentCombinationGroup)
                        {
                            case CombinationGroup.ULS:
                                return Resources.Formula1_610;
                            case CombinationGroup.SLS:
                                return Resources.Formula1_614b;
                            case CombinationGroup.Accidental:
                                return Resources.Formula1_611b;
                        }
                        break;
                    case CountryCode.Br:
                        return Resources.Formula1_BR;
                }

                return "";
            }
        }

        /// <summary>
        /// Only CZ, SK, PL, Br and CEN have a code formula text; DE, RO, CN and any other country
        /// yield the empty string.
        /// </summary>
        public string CombinationCodeFormula
        {
            get
            {
                switch (countryCode)
                {
                    case CountryCode.CZ:
                        return Resources.CombinationCodeFormulaCz;
                    case CountryCode.SK:
                        return Resources.CombinationCodeFormulaSk;
                    case CountryCode.PL:
                        return Resources.CombinationCodeFormulaPl;
                    case CountryCode.Br:
                        return Resources.CombinationCodeFormulaBr;
                    case CountryCode.CEN:
                        return Resources.CombinationCodeFormulaCEN;

                }

                return "";
            }
        }
        /// <summary>
        /// The second formula text exists only for ULS, whatever the country.
        /// </summary>
        public string Formula2
        {
            get
            {
                if (CurrentCombinationGroup == CombinationGroup.ULS)
                {
                    return Resources.Formula1_610ab;
                }

                return "";
            }
        }

        public IDictionary<CombinationStructure, List<LoadCaseVM>> LoadcasesVM
        {
            get { return loadcasesVM; }
            set
            {
                if (Equals(loadcasesVM, value))
                {
                    return;
                }

                loadcasesVM = value;
                OnPropertyChanged(nameof(LoadcasesVM));
            }
        }

        /// <summary>
        /// Formula1, Formula2 and the three visibility flags are computed from the group, so each
        /// is raised here. This setter does not swap Combinations;
        /// CurrentNavigatorViewModelTypeCombinations does that.
        /// </summary>
        public CombinationGroup CurrentCombinationGroup
        {
            get { return currentCombinationGroup; }
            set
            {
                if (currentCombinationGroup == value)
                {
                    return;
                }

                currentCombinationGroup = value;
                OnPropertyChanged(nameof(Formula1));
                OnPropertyChanged(nameof(Formula2));
                OnPropertyChanged(nameof(IsVisibleOneRoofBuilding_SK));
                OnPropertyChanged(nameof(IsVisiblePsi1AndPsi2_SK));
                OnPropertyChanged(nameof(IsVisibleAltitude));
                OnPropertyChanged(nameof(CurrentCombinationGroup));
            }
        }

        /// <summary>
        /// The new formula is stored in the current group's view model before regeneration, so
        /// GenerateDefaultCombination reads it; that method always passes the ULS entry's formula
        /// to the generator. The field is set afterwards and read by later reads of the property.
        /// </summary>
        public CombinationsFormula CurrentCombinationsFormula
        {
            get { return currentCombinationsFormula; }
            set
            {
                if (currentCombinationsFormula == value)
                {
                    return;
                }

                TypeCombinationsAll[CurrentCombinationStructure][CurrentCombinationGroup].CombinationsFormula = value;
                GenerateDefaultCombination();
                currentCombinationsFormula = value;
                OnPropertyChanged(nameof(CurrentCombinationsFormula));
            }
        }
        /// <summary>
        /// This method generates loadcases and combinations using combinationgenerator
        /// </summary>
        private void GenerateDefaultCombination(List<LoadCaseVM> loadCases = null)
        {
            // The generator receives the country, load case settings built from the current
            // altitude and SK flags, the structure, the ULS formula and the user-mode flag of the
            // current structure.
            CombinationsAndLoadCases cmblcd = combinationGenerator.CreateDefaultForStructure(countryCode, GetLoadCaseSettings(CurrentCombinationStructure), CurrentCombinationStructure, TypeCombinationsAll[CurrentCombinationStructure][CombinationGroup.ULS].CombinationsFormula, UserCombinationsStructure[CurrentCombinationStructure]);

            if (FcePostCreateDefaulAction != null)
            {
                FcePostCreateDefaulAction(cmblcd);
            }
            List<LoadCaseVM> loadCasesLoc;
            // Load cases edited in the load-case table arrive here and become the structure's
            // list; otherwise a new list is built from the generated load cases.
            if (loadCases != null)
            {
                loadcasesVM[CurrentCombinationStructure] = loadCases;
                loadCasesLoc = loadCases;
            }
            else
            {
                loadCasesLoc = GenerateLoadcaseVM(cmblcd.LoadCases, CurrentCombinationStructure);
                loadcasesVM[CurrentCombinationStructure] = loadCasesLoc;
            }

            ObservableCollection<CombinationsVM> combinationsCollection = null;
            // UserLoadCases of the generated combinations is cleared before they are stored and
            // wrapped; the same is done for SLS and accidental below.
            foreach (var combination in cmblcd.CombinationsULS.Combinations)
            {
                combination.UserLoadCases = null;
            }
            // With edited load cases, the current combinations (read with the structure's user
            // flag) are kept and only rebuilt against the new load case list; without them, the
            // generated defaults replace what is shown. In both branches defaultCombination
            // receives the generated data.
            if (loadCases != null)
            {
                var ulstypeCmb = TypeCombinationsAll[CurrentCombinationStructure][CombinationGroup.ULS].GetCombinations(UserCombinationsStructure[CurrentCombinationStructure]);
                foreach (var combination in ulstypeCmb.Combinations)
                {
                    combination.UserLoadCases = null;
                }
                combinationsCollection = GenerateCombinationsVM(ulstypeCmb, loadcasesVM[CurrentCombinationStructure], CurrentCombinationStructure);
                defaultCombination[CurrentCombinationStructure].CombinationsULS = cmblcd.CombinationsULS;
            }
            else
            {
                combinationsCollection = GenerateCombinationsVM(cmblcd.CombinationsULS, loadcasesVM[CurrentCombinationStructure], CurrentCombinationStructure);
                defaultCombination[CurrentCombinationStructure].CombinationsULS = cmblcd.CombinationsULS;
            }

            // The new collection replaces the group's collection; a previously shown collection is
            // not reused.
            TypeCombinationsAll[CurrentCombinationStructure][CombinationGroup.ULS].Combinations = combinationsCollection;
            foreach (var combination in cmblcd.CombinationsSLS.Combinations)
            {
                combination.UserLoadCases = null;
            }

            if (loadCases != null)
            {
                var slsTypeCmb = TypeCombinationsAll[CurrentCombinationStructure][CombinationGroup.SLS].GetCombinations(UserCombinationsStructure[CurrentCombinationStructure]);
                foreach (var combination in slsTypeCmb.Combinations)
                {
                    combination.UserLoadCases = null;
                }
                combinationsCollection = GenerateCombinationsVM(slsTypeCmb, loadcasesVM[CurrentCombinationStructure], CurrentCombinationStructure);
                defaultCombination[CurrentCombinationStructure].CombinationsSLS = cmblcd.CombinationsSLS;
            }
            else
            {
                combinationsCollection = GenerateCombinationsVM(cmblcd.CombinationsSLS, loadcasesVM[CurrentCombinationStructure], CurrentCombinationStructure);
                defaultCombination[CurrentCombinationStructure].CombinationsSLS = cmblcd.CombinationsSLS;
            }

            TypeCombinationsAll[CurrentCombinationStructure][CombinationGroup.SLS].Combinations = combinationsCollection;

            foreach (var combination in cmblcd.CombinationsAccidental.Combinations)
            {
                combination.UserLoadCases = null;
            }
            if (loadCases != null)
            {
                var accTypeCmb = TypeCombinationsAll[CurrentCombinationStructure][CombinationGroup.Accidental].GetCombinations(UserCombinationsStructure[CurrentCombinationStructure]);
                foreach (var combination in accTypeCmb.Combinations)
                {
                    combination.UserLoadCases = null;
                }
                combinationsCollection = GenerateCombinationsVM(accTypeCmb, loadcasesVM[CurrentCombinationStructure], CurrentCombinationStructure);
                defaultCombination[CurrentCombinationStructure].CombinationsAccidental = cmblcd.CombinationsAccidental;
            }
            else
            {
                combinationsCollection = GenerateCombinationsVM(cmblcd.CombinationsAccidental, loadcasesVM[CurrentCombinationStructure], CurrentCombinationStructure);
                defaultCombination[CurrentCombinationStructure].CombinationsAccidental = cmblcd.CombinationsAccidental;
            }

            TypeCombinationsAll[CurrentCombinationStructure][CombinationGroup.Accidental].Combinations = combinationsCollection;
            // The cache is dropped because the combinations and load cases behind it were just
            // replaced.
            loadCasesInCombiVMFiltered = null;

            // All three groups of the structure share one load case list, so GetResult can read
            // load cases from the ULS entry alone.
            foreach (var typeCombination in TypeCombinationsAll[CurrentCombinationStructure])
            {
                typeCombination.Value.LoadCases = loadCasesLoc;
            }

            // The shown list is reloaded for the current group. When it is empty, Combination
            // becomes null and its setter raises nothing about load cases, so the filtered
            // property is raised explicitly afterwards.
            Combinations = TypeCombinationsAll[CurrentCombinationStructure][CurrentCombinationGroup].Combinations;
            Combination = Combinations.FirstOrDefault();
            RaisePropertyChanged(nameof(LoadCasesInCombiVMFiltered));
        }

        /// <summary>
        /// A new settings snapshot from the current altitude and SK flags; the deflection direction
        /// is not part of it.
        /// </summary>
        private LoadCaseSettings GetLoadCaseSettings(CombinationStructure combinationStructure)
        {
            return new LoadCaseSettings()
            {
                Altitude = Altitude,
                OneRoofBuilding_SK = OneRoofBuilding_SK,
                Psi1AndPsi2_SK = Psi1AndPsi2_SK,
                CombinationStructure = combinationStructure
            };
        }

        /// <summary>
        /// Only the structure-dependent visibility flags are raised; the shown combinations stay
        /// until a group item is selected or the list is regenerated. GetResult sets this property
        /// to regenerate defaults for structures other than the shown one.
        /// </summary>
        public CombinationStructure CurrentCombinationStructure
        {
            get { return currentCombinationStructure; }
            set
            {
                if (currentCombinationStructure == value)
                {
                    return;
                }

                currentCombinationStructure = value;

                OnPropertyChanged(nameof(IsVisibleOneRoofBuilding_SK));
                OnPropertyChanged(nameof(IsVisiblePsi1AndPsi2_SK));
                OnPropertyChanged(nameof(IsVisibleAltitude));
                OnPropertyChanged(nameof(CurrentCombinationStructure));
            }
        }

        /// <summary>
        /// Selecting a structure item sets the structure, picks that item's group list by its Id
        /// and selects the first group item, which loads the combinations. The item must not be
        /// null because its members are read right away. During OnOpen the group dictionary is
        /// still null on the first call, so group selection is done at the end of OnOpen instead.
        /// </summary>
        public NavigatorItemViewModel CurrentNavigatorViewModelStructure
        {
            get => currentNavigatorViewModelStructure;
            set
            {
                if (Equals(currentNavigatorViewModelStructure, value))
                {
                    return;
                }

                currentNavigatorViewModelStructure = value;

                OnPropertyChanged(nameof(CurrentNavigatorViewModelStructure));

                CurrentCombinationStructure = currentNavigatorViewModelStructure.CombinationStructure;
                if (NavigatorViewModelTypeCombinationsDictionary != null)
                {
                    NavigatorViewModelTypeCombinations = NavigatorViewModelTypeCombinationsDictionary[currentNavigatorViewModelStructure.Id];
                    CurrentNavigatorViewModelTypeCombinations = NavigatorViewModelTypeCombinations.FirstOrDefault();
                }

                CurrentNavigatorViewModelId = CurrentNavigatorViewModelStructure.Id;

                RaisePropertyChanged(nameof(CurrentNavigatorViewModelPage));
                RaisePropertyChanged("CurrentNavigatorViewModel");
            }
        }



        public int CurrentNavigatorViewModelId
        {
            get => currentNavigatorViewModelId;
            set
            {
                if (currentNavigatorViewModelId == value)
                {
                    return;
                }

                currentNavigatorViewModelId = value;

                OnPropertyChanged(nameof(CurrentNavigatorViewModelId));
            }
        }

        public int CurrentNavigatorViewModelIdTypeCombinations
        {
            get => currentNavigatorViewModelIdTypeCombinations;
            set
            {
                if (currentNavigatorViewModelIdTypeCombinations == value)
                {
                    return;
                }

                currentNavigatorViewModelIdTypeCombinations = value;

                OnPropertyChanged(nameof(CurrentNavigatorViewModelIdTypeCombinations));
            }
        }

        /// <summary>
        /// Null until a structure item is selected; otherwise the view created for that item in
        /// OnOpen.
        /// </summary>
        public object CurrentNavigatorViewModelPage
        {
            get
            {
                if (currentNavigatorViewModelStructure == null)
                {
                    return null;
                }

                return currentNavigatorViewModelStructure.Page;
            }
        }

        public object CurrentNavigatorViewModelPageTypeCombinations
        {
            get
            {
                if (currentNavigatorViewModelTypeCombinations == null)
                {
                    return null;
                }

                return currentNavigatorViewModelTypeCombinations.Page;
            }
        }

        /// <summary>
        /// Selecting a group item is the main switch of the page. It sets the group and, when the
        /// structure has a view model for that group, copies its formula, visibility flags and user
        /// flag into fields and swaps Combinations and the selected combination. When the structure
        /// has no such entry the previously shown combinations remain. The item must not be null.
        /// </summary>
        public NavigatorItemViewModel CurrentNavigatorViewModelTypeCombinations
        {
            get => currentNavigatorViewModelTypeCombinations;
            set
            {
                if (Equals(currentNavigatorViewModelTypeCombinations, value))
                {
                    return;
                }

                currentNavigatorViewModelTypeCombinations = value;

                RaisePropertyChanged(nameof(CurrentNavigatorViewModelPageTypeCombinations));

                CurrentNavigatorViewModelIdTypeCombinations = CurrentNavigatorViewModelTypeCombinations.Id;
                CurrentCombinationGroup = CurrentNavigatorViewModelTypeCombinations.CombinationGroup;
                if (TypeCombinationsAll.ContainsKey(CurrentCombinationStructure) && TypeCombinationsAll[CurrentCombinationStructure].ContainsKey(CurrentCombinationGroup))
                {
                    // The formula field is written directly because the CurrentCombinationsFormula
                    // setter would regenerate defaults.
                    currentCombinationsFormula = TypeCombinationsAll[CurrentCombinationStructure][CurrentCombinationGroup].CombinationsFormula;
                    IsVisibleCombinationsFormula1 = TypeCombinationsAll[CurrentCombinationStructure][CurrentCombinationGroup].IsVisibleCombinationsFormula1;
                    IsVisibleCombinationsFormula2 = TypeCombinationsAll[CurrentCombinationStructure][CurrentCombinationGroup].IsVisibleCombinationsFormula2;
                    // The field is written directly because the UserCombinations setter would
                    // regenerate defaults and clear the template name.
                    userCombinations = UserCombinationsStructure[CurrentCombinationStructure];
                    Combinations = TypeCombinationsAll[CurrentCombinationStructure][CurrentCombinationGroup].Combinations;
                    Combination = Combinations.FirstOrDefault();
                }
                RaisePropertyChanged(nameof(CurrentCombinationsFormula));
                RaisePropertyChanged(nameof(IsVisibleCombinationsFormula));
                RaisePropertyChanged(nameof(IsVisibleCombinationsFormula1));
                RaisePropertyChanged(nameof(IsVisibleCombinationsFormula2));
                RaisePropertyChanged(nameof(UserCombinations));
                RaisePropertyChanged(nameof(Combinations));
                RaisePropertyChanged(nameof(CurrentNavigatorViewModelTypeCombinations));
                // Switching groups clears any previous validation message.
                ValidationError = null;
                RaisePropertyChanged(nameof(Error));
                RaisePropertyChanged(nameof(ValidationError));
            }
        }

        /// <summary>
        /// Reading this clears ValidationError, then returns it, so the result is always null; when
        /// a message was set, the read also raises change events for Error and ValidationError.
        /// </summary>
        public string Error
        {
            get
            {
                ValidationError = null;
                return ValidationError;
            }
        }


        /// <summary>
        /// Set only from OnErrorsChanged, using the validator's state.
        /// </summary>
        public bool HasErrors
        {
            get { return hasErrors; }
            private set
            {
                if (hasErrors == value)
                {
                    return;
                }

                hasErrors = value;
                OnPropertyChanged(nameof(HasErrors));
            }
        }

        /// <summary>
        /// The formula panel is shown when either formula is visible.
        /// </summary>
        public bool IsVisibleCombinationsFormula
        {
            get
            {
                return IsVisibleCombinationsFormula1 || IsVisibleCombinationsFormula2;
            }
        }

        public bool IsVisibleCombinationsFormula1
        {
            get { return isVisibleCombinationsFormula1; }
            set

            {
                if (isVisibleCombinationsFormula1 == value)
                {
                    return;
                }

                isVisibleCombinationsFormula1 = value;
                OnPropertyChanged(nameof(IsVisibleCombinationsFormula));
                OnPropertyChanged(nameof(IsVisibleCombinationsFormula1));
            }
        }

        public bool IsVisibleCombinationsFormula2
        {
            get { return isVisibleCombinationsFormula2; }
            set
            {
                if (isVisibleCombinationsFormula2 == value)
                {
                    return;
                }

                isVisibleCombinationsFormula2 = value;
                OnPropertyChanged(nameof(IsVisibleCombinationsFormula));
                OnPropertyChanged(nameof(IsVisibleCombinationsFormula2));
            }
        }

        /// <summary>
        /// The filtered property is raised too, since it derives from this list.
        /// </summary>
        public ObservableCollection<LoadCaseInCombiVM> LoadCasesInCombiVM
        {
            get { return loadCasesInCombiVM; }
            set
            {
                if (Equals(loadCasesInCombiVM, value))
                {
                    return;
                }

                loadCasesInCombiVM = value;
                OnPropertyChanged(nameof(LoadCasesInCombiVMFiltered));
                OnPropertyChanged(nameof(LoadCasesInCombiVM));
            }
        }

        /// <summary>
        /// Reading builds the cache once from LoadCasesInCombiVM and returns the same collection
        /// until something sets the cache to null. A null source gives null.
        /// </summary>
        public ObservableCollection<LoadCaseInCombiVM> LoadCasesInCombiVMFiltered
        {
            get


            {
                if (loadCasesInCombiVMFiltered == null && LoadCasesInCombiVM != null)
                {
                    loadCasesInCombiVMFiltered = new ObservableCollection<LoadCaseInCombiVM>();
                    foreach (var loadCase in LoadCasesInCombiVM)
                    {
                        // Altitude 1000 is the switch point. At 1000 or above, SN1 is
                        // hidden and SN2 is shown. Below 1000 it is the reverse.
                        // For example, altitude 999.9 keeps SN1.
                        if (loadCase.TypeOfLoadCase == TypeOfLoadCase.SN1 && Altitude >= 1000)
                        {
                            continue;
                        }

                        if (loadCase.TypeOfLoadCase == TypeOfLoadCase.SN2 && Altitude < 1000)
                        {
                            continue;
                        }

                        // User load cases always pass. When AvailableLoadCases is null every
                        // remaining type passes; otherwise only listed types do. For example, at
                        // altitude 1200 with SN1 and SN2 both listed, SN1 is skipped, SN2 is kept
                        // and a User case is kept.
                        if (loadCase.TypeOfLoadCase == TypeOfLoadCase.User || AvailableLoadCases == null ||
                            AvailableLoadCases.Contains(loadCase.TypeOfLoadCase))
                        {
                            loadCasesInCombiVMFiltered.Add(loadCase);
                        }
                    }
                }

                return loadCasesInCombiVMFiltered;
            }
            set
            {
                if (Equals(loadCasesInCombiVMFiltered, value))
                {
                    return;
                }

                loadCasesInCombiVMFiltered = value;
                RaisePropertyChanged(nameof(LoadCasesInCombiVMFiltered));
            }
        }
        public LoadCaseInCombiVM LoadCaseVM
        {
            get { return loadCaseVM; }
            set
            {
                if (Equals(loadCaseVM, value))
                {
                    return;
                }

                loadCaseVM = value;
                OnPropertyChanged(nameof(LoadCaseVM));
            }
        }

        public IList<NavigatorItemViewModel> NavigatorViewModelStructure
        {
            get { return navigatorViewModelStructure; }
            set
            {
                if (Equals(navigatorViewModelStructure, value))
                {
                    return;
                }

                navigatorViewModelStructure = value;
                OnPropertyChanged(nameof(NavigatorViewModelStructure));
            }
        }
        public IList<NavigatorItemViewModel> NavigatorViewModelTypeCombinations
        {
            get { return navigatorViewModelTypeCombinations; }
            set
            {
                if (Equals(navigatorViewModelTypeCombinations, value))
                {
                    return;
                }

                navigatorViewModelTypeCombinations = value;
                OnPropertyChanged(nameof(NavigatorViewModelTypeCombinations));
            }
        }

        public IDictionary<int, IList<NavigatorItemViewModel>> NavigatorViewModelTypeCombinationsDictionary
        {
            get { return navigatorViewModelTypeCombinationsDictionary; }
            set
            {
                if (Equals(navigatorViewModelTypeCombinationsDictionary, value))
                {
                    return;
                }

                navigatorViewModelTypeCombinationsDictionary = value;
                OnPropertyChanged(nameof(NavigatorViewModelTypeCombinationsDictionary));
            }
        }
        /// <summary>
        /// In global mode the title is a fixed resource; otherwise it is a prefix plus the resource
        /// named by the key from the arguments. A missing key yields null from GetString, and the
        /// concatenation treats it as empty text.
        /// </summary>
        public string Title
        {
            get
            {
                if (isGlobalSettings)
                {
                    return Resources.GlobalCombiSettings;
                }
                else
                {
                    return Resources.CombiSettings + Resources.ResourceManager.GetString(resourceKey);
                }

            }
        }

        /// <summary>
        /// Assigned once in OnOpen; the other code changes the inner dictionaries rather than
        /// replacing this one.
        /// </summary>
        public IDictionary<CombinationStructure, IDictionary<CombinationGroup, TypeCombinationsViewModel>> TypeCombinationsAll
        {
            get { return typeCombinationsAll; }
            set
            {
                if (Equals(typeCombinationsAll, value))
                {
                    return;
                }

                typeCombinationsAll = value;
                OnPropertyChanged(nameof(TypeCombinationsAll));
            }
        }

        public IDictionary<CombinationStructure, bool> UserCombinationsStructure
        {
            get { return userCombinationsStructure; }
            set
            {
                if (Equals(userCombinationsStructure, value))
                {
                    return;
                }

                userCombinationsStructure = value;
                OnPropertyChanged(nameof(UserCombinationsStructure));
            }
        }
        /// <summary>
        /// True only for SK, the roof structure and the ULS group.
        /// </summary>
        public bool IsVisibleOneRoofBuilding_SK
        {
            get
            {
                return countryCode == CountryCode.SK && CurrentCombinationStructure == CombinationStructure.Roof && CurrentCombinationGroup == CombinationGroup.ULS;
            }
        }

        /// <summary>
        /// True only for SK, the roof structure and the accidental group.
        /// </summary>
        public bool IsVisiblePsi1AndPsi2_SK
        {
            get
            {
                return countryCode == CountryCode.SK && CurrentCombinationStructure == CombinationStructure.Roof && CurrentCombinationGroup == CombinationGroup.Accidental;
            }
        }

        /// <summary>
        /// Br never shows altitude; for other countries it is shown on the roof structure for ULS,
        /// SLS and accidental.
        /// </summary>
        public bool IsVisibleAltitude
        {
            get
            {
                if (CountryCode == CountryCode.Br)
                {
                    return false;
                }
                return CurrentCombinationStructure == CombinationStructure.Roof && (CurrentCombinationGroup == CombinationGroup.ULS || CurrentCombinationGroup == CombinationGroup.SLS ||  CurrentCombinationGroup == CombinationGroup.Accidental);
            }
        }

        /// <summary>
        /// A change regenerates defaults because GetLoadCaseSettings reads this value; OnOpen
        /// writes the backing field directly to avoid generating before the dictionaries exist.
        /// </summary>
        public bool OneRoofBuilding_SK
        {
            get { return oneRoofBuilding_SK; }
            set
            {


                if (oneRoofBuilding_SK == value)
                {
                    return;
                }

                oneRoofBuilding_SK = value;
                OnPropertyChanged(nameof(OneRoofBuilding_SK));
                GenerateDefaultCombination();
            }
        }

        /// <summary>
        /// From the arguments; GenerateCombinationsVM keeps a DeflectionULS combination only when
        /// this is null or equal to the combination's direction.
        /// </summary>
        public DeflectionDirection? DeflectionDirection
        {
            get { return deflectionDirection; }
            private set
            {
                if (Equals(deflectionDirection, value))
                {
                    return;
                }

                deflectionDirection = value;
                OnPropertyChanged(nameof(DeflectionDirection));
            }
        }



        /// <summary>
        /// From the arguments; restricts which load case types LoadCasesInCombiVMFiltered shows,
        /// with null meaning no restriction.
        /// </summary>
        public IList<TypeOfLoadCase> AvailableLoadCases
        {
            get { return availableLoadCases; }
            private set
            {
                if (Equals(availableLoadCases, value))
                {
                    return;
                }

                availableLoadCases = value;
                OnPropertyChanged(nameof(LoadCasesInCombiVMFiltered));
                OnPropertyChanged(nameof(AvailableLoadCases));
            }
        }

        /// <summary>
        /// A change regenerates defaults, like OneRoofBuilding_SK, since it is part of the load
        /// case settings.
        /// </summary>
        public bool Psi1AndPsi2_SK
        {
            get
            {
                return psi1AndPsi2_SK;
            }

            set
            {
                if (psi1AndPsi2_SK == value)
                {
                    return;
                }

                psi1AndPsi2_SK = value;
                OnPropertyChanged(nameof(Psi1AndPsi2_SK));
                GenerateDefaultCombination();
            }
        }

        /// <summary>
        /// Read by GenerateDefaultCombination on each call.
        /// </summary>
        public Action<CombinationsAndLoadCases> FcePostCreateDefaulAction
        {
            get { return fcePostCreateDefaulAction; }
            private set
            {
                if (Equals(fcePostCreateDefaulAction, value))
                {
                    return;
                }

                fcePostCreateDefaulAction = value;
                OnPropertyChanged(nameof(FcePostCreateDefaulAction));
            }
        }

        /// <summary>
        /// Filtered load cases depend on altitude through the SN1 and SN2 rule, so they are raised
        /// before regeneration, which clears the cache and raises them again.
        /// </summary>
        public double Altitude
        {
            get { return altitude; }
            set
            {
                if (altitude == value)
                {
                    return;
                }

                altitude = value;
                OnPropertyChanged(nameof(LoadCasesInCombiVMFiltered));
                OnPropertyChanged(nameof(Altitude));
                GenerateDefaultCombination();
            }
        }


        /// <summary>
        /// Shows a dimmed value of 0.4 in user mode and 1 otherwise.
        /// </summary>
        public double UserCombinations_Opacity
        {
            get
            {
                if (UserCombinations)
                {
                    return 0.4;
                }
                else
                {
                    return 1;
                }
            }
        }

        private bool userCombinations;
        public bool UserCombinations
        {
            get
            {
                return userCombinations;
            }
            set
            {
                if (userCombinations == value)
                {
                    return;
                }

                // The field and UserCombinationsStructure are both updated before
                // GenerateDefaultCombination, so generation sees the new mode.
                userCombinations = value;
                UserCombinationsStructure[CurrentCombinationStructure] = value;

                OnPropertyChanged(nameof(UserCombinations_Opacity));
                OnPropertyChanged(nameof(IsUserTemplate));
                // An imported template no longer applies after the mode changes, so the name is
                // cleared, which also makes IsUserTemplate false.
                UserTemplateName = "";
                GenerateDefaultCombination();

                // Raised last, after regeneration, so bindings see the final combinations and the
                // new mode together.
                RaisePropertyChanged(nameof(UserCombinations));
            }
        }


        /// <summary>
        /// Rebuilds view models for the current group from defaultCombination and the structure's
        /// load cases; a group other than the three gives null.
        /// </summary>
        private ObservableCollection<CombinationsVM> UpdateActiveVM()
        {
            ObservableCollection<CombinationsVM> combinationsCollection = null;
            switch (CurrentCombinationGroup)
            {
                case CombinationGroup.ULS:
                    combinationsCollection = GenerateCombinationsVM(defaultCombination[CurrentCombinationStructure].CombinationsULS, loadcasesVM[CurrentCombinationStructure], CurrentCombinationStructure);
                    break;
                case CombinationGroup.SLS:
                    combinationsCollection = GenerateCombinationsVM(defaultCombination[CurrentCombinationStructure].CombinationsSLS, loadcasesVM[CurrentCombinationStructure], CurrentCombinationStructure);
                    break;
                case CombinationGroup.Accidental:
                    combinationsCollection = GenerateCombinationsVM(defaultCombination[CurrentCombinationStructure].CombinationsAccidental, loadcasesVM[CurrentCombinationStructure], CurrentCombinationStructure);
                    break;
            }

            return combinationsCollection;
        }

        /// <summary>
        /// Compared ordinally; Error is raised too because it reflects this value.
        /// </summary>
        public string ValidationError
        {
            get { return validationError; }
            set
            {
                if (string.Equals(validationError, value, StringComparison.Ordinal))
                {
                    return;
                }

                validationError = value;
                OnPropertyChanged(nameof(Error));
                OnPropertyChanged(nameof(ValidationError));
            }
        }

        /// <summary>
        /// The per-column IDataErrorInfo lookup always returns null, so no column reports an error.
        /// </summary>
        public string this[string columnName]
        {
            get { return null; }
        }

        /// <summary>
        /// After the user confirms, defaults are rebuilt with the user flag of the structure forced
        /// off, then the flag is put back. For SK the two SK options are reset, and each setter
        /// regenerates again when its value changes. The ULS formula is then set on the view model,
        /// without regenerating, to e610ab for SK and e610 otherwise.
        /// </summary>
        public void DefaultCombinations()
        {
            if (MessageBox.Show(Resources.COMBI_UseDefaultCombi, null, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
            {
                return;
            }

            var userValue = UserCombinationsStructure[CurrentCombinationStructure];
            UserCombinationsStructure[CurrentCombinationStructure] = false;
            GenerateDefaultCombination();
            if (CountryCode == CountryCode.SK)
            {
                Psi1AndPsi2_SK = false;
                OneRoofBuilding_SK = true;
                TypeCombinationsAll[CurrentCombinationStructure][CombinationGroup.ULS].CombinationsFormula = CombinationsFormula.e610ab;
            }
            else
            {
                TypeCombinationsAll[CurrentCombinationStructure][CombinationGroup.ULS].CombinationsFormula = CombinationsFormula.e610;
            }
            // The field mirrors the current group's formula, which changed only if that group is
            // ULS; the explicit raise updates the UI without running the setter.
            currentCombinationsFormula = TypeCombinationsAll[CurrentCombinationStructure][CurrentCombinationGroup].CombinationsFormula;
            RaisePropertyChanged(nameof(CurrentCombinationsFormula));
            // The stored user flag is restored; the userCombinations field was not touched, so the
            // UI mode stays as it was.
            UserCombinationsStructure[CurrentCombinationStructure] = userValue;
            UserTemplateName = "";
        }
        /// <summary>
        /// Delegates to the validator so errors stay in one place.
        /// </summary>
        public IEnumerable GetErrors(string propertyName)
        {
            return _validator.GetErrors(propertyName);
        }
        /// <summary>
        /// The first pass finds whether any filled structure is in user mode; in global mode that
        /// needs a confirmation, and No returns null as a cancel. The second pass copies each
        /// filled structure's formula, user flag, combinations and load cases into the arguments.
        /// Structures not in user mode are regenerated first, which leaves
        /// CurrentCombinationStructure on the last one processed.
        /// </summary>
        public object GetResult()
        {
            bool any = false;
            foreach (var item in TypeCombinationsAll)
            {
                if (item.Value.Any() && UserCombinationsStructure[item.Key])
                {
                    any = true;
                }
            }
            if (any && isGlobalSettings)
            {
                if (MessageBox.Show(Resources.COMBI_SetCombiAsDefaultGlobal, null, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                {
                    return null;
                }
            }

            foreach (var item in TypeCombinationsAll)
            {
                if (item.Value.Any())
                {
                    args.CombinationsEditArgsStructure[item.Key].CombinationsULS.CombinationsFormula = item.Value[CombinationGroup.ULS].CombinationsFormula;

                    args.CombinationsEditArgsStructure[item.Key].UserCombinations = UserCombinationsStructure[item.Key];


                    if (!args.CombinationsEditArgsStructure[item.Key].UserCombinations)
                    {
                        // The structure is switched so GenerateDefaultCombination, which works on
                        // the current structure, produces fresh defaults from the current
                        // settings.
                        CurrentCombinationStructure = item.Key;
                        GenerateDefaultCombination();
                    }

                    args.CombinationsEditArgsStructure[item.Key].CombinationsULS = item.Value[CombinationGroup.ULS].GetCombinations(UserCombinationsStructure[item.Key]);
                    args.CombinationsEditArgsStructure[item.Key].CombinationsSLS = item.Value[CombinationGroup.SLS].GetCombinations(UserCombinationsStructure[item.Key]);
                    args.CombinationsEditArgsStructure[item.Key].CombinationsAccidental = item.Value[CombinationGroup.Accidental].GetCombinations(UserCombinationsStructure[item.Key]);

                    if (args.CombinationsEditArgsStructure[item.Key].UserCombinations)
                    {
                        if (isGlobalSettings)
                        {
                            // In global mode each group of a user-mode structure is written to its
                            // own XML file.
                            SaveUserSettingsData(item, CombinationGroup.ULS, args.CombinationsEditArgsStructure[item.Key].CombinationsULS.CombinationsFormula);
                            SaveUserSettingsData(item, CombinationGroup.SLS);
                            SaveUserSettingsData(item, CombinationGroup.Accidental);
                        }
                    }
                    else
                    {

                        // UserLoadCases of accidental combinations is cleared only for structures
                        // not in user mode.
                        foreach (var combination in args.CombinationsEditArgsStructure[item.Key].CombinationsAccidental.Combinations)
                        {
                            combination.UserLoadCases = null;
                        }
                    }

                    // The ULS entry's list stands for all groups because
                    // GenerateDefaultCombination and OnOpen give all three the same list.
                    args.CombinationsEditArgsStructure[item.Key].LoadCases = item.Value[CombinationGroup.ULS].GetLoadCases();
                }
            }
            // Settings written back carry altitude and the two SK flags only; no structure or
            // deflection direction is set here.
            LoadCaseSettings loadCaseSettings = new LoadCaseSettings()
            {
                Altitude = Altitude,
                OneRoofBuilding_SK = OneRoofBuilding_SK,
                Psi1AndPsi2_SK = Psi1AndPsi2_SK
            };

            args.LoadCaseSettings = loadCaseSettings;
            return args;
        }

        /// <summary>
        /// Writes one group's user-mode combinations, taken with GetCombinations(true), to an XML
        /// file in a folder next to the local application data folder, creating the folder if
        /// needed. The name joins structure, group and country, for example
        /// CombinationsRoofULSCZ.xml, and an existing file is overwritten.
        /// </summary>
        private void SaveUserSettingsData(KeyValuePair<CombinationStructure, IDictionary<CombinationGroup, TypeCombinationsViewModel>> item, CombinationGroup combinationGroup, CombinationsFormula? combinationsFormula = null)
        {
            string applicationDataDir = "Combinations";

            string dataDir = Path.Combine(Path.GetDirectoryName(PathHelper.GetLocalAppDataFolderDir()), "ZalveVan", applicationDataDir);
            if (!Directory.Exists(dataDir))
            {
                Directory.CreateDirectory(dataDir);
            }
            string fileName = "Combinations" + item.Key.ToString() + combinationGroup.ToString() + CountryCode.ToString();
            CombinationsData data = item.Value[combinationGroup].GetCombinations(true);
            CombinationsDataTemplate combinations = new CombinationsDataTemplate
            {
                Combinations = data
            };
            ModuleSerializer.SerializeObject(Path.Combine(dataDir, fileName + ".xml"), combinations, typeof(CombinationsDataTemplate));
        }

        /// <summary>
        /// Builds the same kind of name with the formula text, when given, placed between group and
        /// country, for example CombinationsRoofULSe610CZ.xml; a missing folder or file does
        /// nothing.
        /// </summary>
        private void DeleteUserSettingsData(CombinationStructure combinationStructure, CombinationGroup combinationGroup, CombinationsFormula? combinationsFormula = null)
        {
            string applicationDataDir = "Combinations";
            string dataDir = Path.Combine(Path.GetDirectoryName(PathHelper.GetLocalAppDataFolderDir()), "ZalveVan", applicationDataDir);
            if (!Directory.Exists(dataDir))
            {
                return;
            }
            string formula = "";
            if (combinationsFormula != null)
            {
                formula = combinationsFormula.ToString();
            }
            string fileName = "Combinations" + combinationStructure.ToString() + combinationGroup.ToString() + formula + countryCode.ToString();
            if (File.Exists(Path.Combine(dataDir, fileName + ".xml")))
            {
                File.Delete(Path.Combine(dataDir, fileName + ".xml"));
            }

        }

        /// <summary>
        /// Fields such as altitude and the SK flags are written directly instead of through
        /// setters, because those setters call GenerateDefaultCombination, which needs the
        /// dictionaries built further down. The order of the steps below matters for the same
        /// reason.
        /// </summary>
        public void OnOpen(object data)
        {
            args = (CombinationsEditArgs)data;
            countryCode = args.CountryCode;
            isGlobalSettings = args.IsGlobalSettings;
            defaultCombination = args.DefaultCombination;
            combinationGenerator = args.CombinationGenerator;
            altitude = args.LoadCaseSettings.Altitude;
            oneRoofBuilding_SK = args.LoadCaseSettings.OneRoofBuilding_SK;
            psi1AndPsi2_SK = args.LoadCaseSettings.Psi1AndPsi2_SK;
            DeflectionDirection = args.LoadCaseSettings.DeflectionDirection;
            AvailableLoadCases = args.AvailableLoadCases;
            resourceKey = args.ResourceKey;
            FcePostCreateDefaulAction = args.FcePostCreateDefaulAction;
            // Only structures present in the arguments get a user flag, so the rest of the class
            // indexes this dictionary only for those structures.
            UserCombinationsStructure = new Dictionary<CombinationStructure, bool>();

            if (args.CombinationsEditArgsStructure.ContainsKey(CombinationStructure.Floor))
            {
                UserCombinationsStructure.Add(CombinationStructure.Floor, args.CombinationsEditArgsStructure[CombinationStructure.Floor].UserCombinations);
            }
            if (args.CombinationsEditArgsStructure.ContainsKey(CombinationStructure.Roof))
            {
                UserCombinationsStructure.Add(CombinationStructure.Roof, args.CombinationsEditArgsStructure[CombinationStructure.Roof].UserCombinations);
            }

            if (args.CombinationsEditArgsStructure.ContainsKey(CombinationStructure.Wall))
            {
                UserCombinationsStructure.Add(CombinationStructure.Wall, args.CombinationsEditArgsStructure[CombinationStructure.Wall].UserCombinations);
            }

            // All three structure keys exist, but groups are added only for structures in the
            // arguments; the navigator can still show an empty structure in global mode.
            TypeCombinationsAll = new Dictionary<CombinationStructure, IDictionary<CombinationGroup, TypeCombinationsViewModel>>();
            TypeCombinationsAll.Add(CombinationStructure.Floor, new Dictionary<CombinationGroup, TypeCombinationsViewModel>());
            TypeCombinationsAll.Add(CombinationStructure.Roof, new Dictionary<CombinationGroup, TypeCombinationsViewModel>());
            TypeCombinationsAll.Add(CombinationStructure.Wall, new Dictionary<CombinationGroup, TypeCombinationsViewModel>());

            // Formula2 is hidden for Br on ULS; SLS and accidental never set it, so it stays false
            // for them.
            bool showFormula2 = countryCode != CountryCode.Br;
            foreach (var item in args.CombinationsEditArgsStructure)
            {
                // Load cases are filtered to those whose structure flags overlap this structure
                // before the three groups are built from them.
                var loadCasesVM = GenerateLoadcaseVM(args.CombinationsEditArgsStructure[item.Key].LoadCases, item.Key);
                loadcasesVM.Add(item.Key, loadCasesVM);

                // Each Max call is guarded by Any() because Enumerable.Max throws on an empty
                // sequence.
                if (args.CombinationsEditArgsStructure[item.Key].CombinationsULS.Combinations.Any())
                {
                    MaxCombinationIndex = Math.Max(MaxCombinationIndex, args.CombinationsEditArgsStructure[item.Key].CombinationsULS.Combinations.Max(c => c.Index));
                }
                TypeCombinationsAll[item.Key].Add(CombinationGroup.ULS,
                    new TypeCombinationsViewModel(this)
                    {
                        Combinations = GenerateCombinationsVM(args.CombinationsEditArgsStructure[item.Key].CombinationsULS, loadCasesVM, item.Key),
                        LoadCases = loadCasesVM,
                        CombinationsFormula = args.CombinationsEditArgsStructure[item.Key].CombinationsULS.CombinationsFormula,
                        IsVisibleCombinationsFormula1 = true,
                        IsVisibleCombinationsFormula2 = showFormula2
                    });
                if (args.CombinationsEditArgsStructure[item.Key].CombinationsSLS.Combinations.Any())
                {
                    MaxCombinationIndex = Math.Max(MaxCombinationIndex, args.CombinationsEditArgsStructure[item.Key].CombinationsSLS.Combinations.Max(c => c.Index));
                }


                TypeCombinationsAll[item.Key].Add(CombinationGroup.SLS, new TypeCombinationsViewModel(this)
                {
                    Combinations = GenerateCombinationsVM(args.CombinationsEditArgsStructure[item.Key].CombinationsSLS, loadCasesVM, item.Key),
                    LoadCases = loadCasesVM,
                    IsVisibleCombinationsFormula1 = true,
                    CombinationsFormula = args.CombinationsEditArgsStructure[item.Key].CombinationsSLS.CombinationsFormula
                });

                if (args.CombinationsEditArgsStructure[item.Key].CombinationsAccidental.Combinations.Any())
                {
                    MaxCombinationIndex = Math.Max(MaxCombinationIndex, args.CombinationsEditArgsStructure[item.Key].CombinationsAccidental.Combinations.Max(c => c.Index));
                }
                TypeCombinationsAll[item.Key].Add(CombinationGroup.Accidental, new TypeCombinationsViewModel(this)
                {
                    Combinations = GenerateCombinationsVM(args.CombinationsEditArgsStructure[item.Key].CombinationsAccidental, loadCasesVM, item.Key),
                    LoadCases = loadCasesVM,
                    IsVisibleCombinationsFormula1 = true,
                    CombinationsFormula = args.CombinationsEditArgsStructure[item.Key].CombinationsAccidental.CombinationsFormula
                });
            }

            // Structure items have Ids 0 to 2, which are the keys of the group dictionary used
            // when a structure is selected; the fourth item is never visible. In global mode every
            // structure item is visible.
            bool IsAccidental = args.IsVisibleAccidental;
            NavigatorViewModelStructure = new ObservableCollection<NavigatorItemViewModel>
            {
                new NavigatorItemViewModel()
                {
                    Id = 0,
                    CombinationStructure = CombinationStructure.Roof,
                    Header = Resources.EB_Roof,
                    Visible = args.IsGlobalSettings || args.CombinationsEditArgsStructure.ContainsKey(CombinationStructure.Roof),
                    Page = new CombinationStructureView() {DataContext = this},
                },
                new NavigatorItemViewModel()
                {
                    Id = 1,
                    CombinationStructure = CombinationStructure.Floor,
                    Header = Resources.Floor,
                    Visible = args.IsGlobalSettings || args.CombinationsEditArgsStructure.ContainsKey(CombinationStructure.Floor),
                    Page = new CombinationStructureView() {DataContext = this},
                },
                new NavigatorItemViewModel()
                {
                    Id = 2,
                    CombinationStructure = CombinationStructure.Wall,
                    Header = Resources.Wall,
                    Visible = args.IsGlobalSettings || args.CombinationsEditArgsStructure.ContainsKey(CombinationStructure.Wall),
                    Page = new CombinationStructureView() {DataContext = this},
                },
                new NavigatorItemViewModel()
                {
                    Id = 3,
                    CombinationStructure = CombinationStructure.Wall,
                    Visible = false,
                    Header = Resources.Wall,
                    Page = new CombinationStructureView() {DataContext = this},
                },
            };

            // Outside global mode the first visible structure is selected; in global mode the
            // arguments give the index of the item to select.
            if (!args.IsGlobalSettings)
            {
                CurrentNavigatorViewModelStructure = NavigatorViewModelStructure.FirstOrDefault(c=>c.Visible);

            }
            else
            {
                CurrentNavigatorViewModelStructure = NavigatorViewModelStructure[args.MasterPage];
            }

            // Three lists are built with the same three group items, one list per structure Id,
            // each with its own view instances; the accidental item is visible only when the
            // arguments allow it.
            NavigatorViewModelTypeCombinationsDictionary = new Dictionary<int, IList<NavigatorItemViewModel>>();
            {

                var c = new ObservableCollection<NavigatorItemViewModel>
                {
                    new NavigatorItemViewModel()
                    {
                        Id = 0,
                        CombinationGroup = CombinationGroup.ULS,
                        Header = Resources.SSR_ULS,
                        IsEnabled = true,
                        Page = new TypeCombinationsView() {DataContext = this, Name = "P1"}
                    },
                    new NavigatorItemViewModel()
                    {
                        Id = 1,
                        CombinationGroup = CombinationGroup.SLS,
                        Header = Resources.SSR_SLS,
                        IsEnabled = true,
                        Page = new TypeCombinationsView() {DataContext = this, Name = "P2"},
                    },
                    new NavigatorItemViewModel()
                    {
                        Id = 2,
                        CombinationGroup = CombinationGroup.Accidental,
                        Header = Resources.COMBI_Accidental,
                        IsEnabled = true,
                        Visible = IsAccidental,
                        Page = new TypeCombinationsView() {DataContext = this, Name = "P3"}
                    }
                };
                NavigatorViewModelTypeCombinationsDictionary.Add(0, c);

                c = new ObservableCollection<NavigatorItemViewModel>
                {
                    new NavigatorItemViewModel()
                    {
                        Id = 0,
                        CombinationGroup = CombinationGroup.ULS,
                        Header = Resources.SSR_ULS,
                        IsEnabled = true,
                        Page = new TypeCombinationsView() {DataContext = this, Name = "P1"}
                    },
                    new NavigatorItemViewModel()
                    {
                        Id = 1,
                        CombinationGroup = CombinationGroup.SLS,
                        Header = Resources.SSR_SLS,
                        IsEnabled = true,
                        Page = new TypeCombinationsView() {DataContext = this, Name = "P2"},
                    },
                    new NavigatorItemViewModel()
                    {
                        Id = 2,
                        CombinationGroup = CombinationGroup.Accidental,
                        Header = Resources.COMBI_Accidental,
                        IsEnabled = true,
                        Visible = IsAccidental,
                        Page = new TypeCombinationsView() {DataContext = this, Name = "P3"}
                    }
                };
                NavigatorViewModelTypeCombinationsDictionary.Add(1, c);

                c = new ObservableCollection<NavigatorItemViewModel>
                {
                    new NavigatorItemViewModel()
                    {
                        Id = 0,
                        CombinationGroup = CombinationGroup.ULS,
                        Header = Resources.SSR_ULS,
                        IsEnabled = true,
                        Page = new TypeCombinationsView() {DataContext = this, Name = "P1"}
                    },
                    new NavigatorItemViewModel()
                    {
                        Id = 1,
                        CombinationGroup = CombinationGroup.SLS,
                        Header = Resources.SSR_SLS,
                        IsEnabled = true,
                        Page = new TypeCombinationsView() {DataContext = this, Name = "P2"},
                    },
                    new NavigatorItemViewModel()
                    {
                        Id = 2,
                        CombinationGroup = CombinationGroup.Accidental,
                        Header = Resources.COMBI_Accidental,
                        IsEnabled = true,
                        Visible = IsAccidental,
                        Page = new TypeCombinationsView() {DataContext = this, Name = "P3"}
                    }
                };
                NavigatorViewModelTypeCombinationsDictionary.Add(2, c);


                // Selecting the item at the index from the arguments loads the group, its formula
                // and its combinations through the setter.
                NavigatorViewModelTypeCombinations = NavigatorViewModelTypeCombinationsDictionary.Values.FirstOrDefault();
                CurrentNavigatorViewModelTypeCombinations = NavigatorViewModelTypeCombinations[args.Page];
            }
        }


        private bool CanAction(string action)
        {
            return true;
        }

        /// <summary>
        /// Each combination is wrapped in a view model bound to the given load cases. A
        /// DeflectionULS combination is skipped when DeflectionDirection is set and differs from
        /// it. A combination is kept only when its structure flags share a bit with the requested
        /// structure, and nothing is kept when the load case list is empty.
        /// </summary>
        private ObservableCollection<CombinationsVM> GenerateCombinationsVM(CombinationsData combinations, List<LoadCaseVM> loadCases, CombinationStructure combinationStructure)
        {
            ObservableCollection<CombinationsVM> combinationsCollection = new ObservableCollection<CombinationsVM>();
            foreach (var combination in combinations.Combinations)
            {
                if (combination.CombinationType == CombinationType.DeflectionULS)
                {
                    if (DeflectionDirection != null && DeflectionDirection != combination.DeflectionDirection)
                    {
                        continue;
                    }
                }

                if ((combination.CombinationStructure & combinationStructure) != 0 && loadCases.Any())
                {
                    CombinationsVM cVM = new CombinationsVM(this, combination, loadCases, combination.Index);
                    combinationsCollection.Add(cVM);
                }
            }

            return combinationsCollection;
        }

        /// <summary>
        /// Only load cases whose structure flags share a bit with the requested structure are
        /// copied, field by field, into new view models in input order.
        /// </summary>
        private List<LoadCaseVM> GenerateLoadcaseVM(List<LoadCase> lcList, CombinationStructure combinationStructure)
        {
            List<LoadCaseVM> loadCases = new List<LoadCaseVM>();
            foreach (var lc in lcList)
            {
                if ((combinationStructure & lc.CombinationStructure) != 0)
                {
                    LoadCaseVM loadCaseVM = new LoadCaseVM(lc.Name, lc.TypeOfLoadCase, lc.Gamma, lc.ξ, lc.Psi0, lc.Psi1, lc.Psi2, lc.Psi0SkSLS, lc.CombinationStructure);
                    loadCases.Add(loadCaseVM);
                }
            }

            return loadCases;
        }


        /// <summary>
        /// Each action name is compared separately; an unknown name does nothing.
        /// </summary>
        private void OnAction(string action)
        {
            if (action == "LoadCaseTable")
            {
                OnActionLoadCaseTable();
            }
            if (action == "SaveTemplate")
            {
                OnActionSaveTemplate();
            }
            if (action == "ImportTemplate")
            {
                OnActionImportTemplate();
            }
        }

        /// <summary>
        /// Builds a dictionary with numeric keys: 10 always holds the upper-case country, and 20 to
        /// 24 are added only when the matching combination detail is present. The event category is
        /// resourceKey, or "Global" when it is empty.
        /// </summary>
        public void LogEventInformationC(CLogEventInformation cLogEventInformation)
        {
            var dictCombi = new Dictionary<int, string>();
            dictCombi.Add(10, CountryCode.ToString().ToUpperInvariant());
            if (cLogEventInformation.CLogEventInformationCombination != null)
            {
                if (cLogEventInformation.CLogEventInformationCombination.UserCombinations != null)
                {
                    dictCombi.Add(20, cLogEventInformation.CLogEventInformationCombination.UserCombinations.ToString());
                }
                if (!string.IsNullOrEmpty(cLogEventInformation.CLogEventInformationCombination.CombiArticle))
                {
                    dictCombi.Add(21, cLogEventInformation.CLogEventInformationCombination.CombiArticle);
                }
                if (cLogEventInformation.CLogEventInformationCombination.CombiCoefficients != null)
                {
                    dictCombi.Add(22, cLogEventInformation.CLogEventInformationCombination.CombiCoefficients.ToString());
                }
                if (cLogEventInformation.CLogEventInformationCombination.CombiSingleStoreySK != null)
                {
                    dictCombi.Add(23, cLogEventInformation.CLogEventInformationCombination.CombiSingleStoreySK.ToString());
                }
                if (cLogEventInformation.CLogEventInformationCombination.CombiUserTemplate != null)
                {
                    dictCombi.Add(24, cLogEventInformation.CLogEventInformationCombination.CombiUserTemplate.ToString());
                }
            }

            string localEventAction = resourceKey;
            if (string.IsNullOrEmpty(localEventAction))
            {
                localEventAction = "Global";
            }
            logger.LogEventInformation(new ModuleUserEvent(localEventAction, cLogEventInformation.EventAction, cLogEventInformation.EventLabel), null, dictCombi);
        }

        /// <summary>
        /// The template type to ask for follows the current structure, defaulting to roof. A null
        /// result means the dialog was cancelled and nothing changes.
        /// </summary>
        private void OnActionImportTemplate()
        {
            Type type = typeof(CombinationsTemplateRoof);
            switch (CurrentCombinationStructure)
            {
                case CombinationStructure.Roof:
                    type = typeof(CombinationsTemplateRoof);
                    break;
                case CombinationStructure.Wall:
                    type = typeof(CombinationsTemplateWall);
                    break;
                case CombinationStructure.Floor:
                    type = typeof(CombinationsTemplateFloor);
                    break;
            }

            CombinationsTemplate combinationTemplateData = args.DialogService.ShowCombinationsTemplateDataDialog(CountryCode, type);
            if (combinationTemplateData != null)
            {
                {
                    CLogEventInformationCombination cLogEventInformationCombination = new CLogEventInformationCombination();
                    cLogEventInformationCombination.CombiUserTemplate = true;
                    CLogEventInformation cLogEventInformation = new CLogEventInformation()
                    {
                        EventAction = resourceKey,
                        EventLabel = "ShowCombinationsTemplateDataDialog",
                        CLogEventInformationCombination = cLogEventInformationCombination
                    };
                    // The event is logged as soon as a template is returned, before its structure
                    // is checked.
                    LogEventInformationC(cLogEventInformation);
                }
                // A template from another structure is rejected with a message and no data
                // changes.
                if (combinationTemplateData.Data is CombinationsTemplateRoof && CurrentCombinationStructure != CombinationStructure.Roof)
                {
                    MessageBox.Show(" This template data can be used ony in roof structure", null, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                if (combinationTemplateData.Data is CombinationsTemplateFloor && CurrentCombinationStructure != CombinationStructure.Floor)
                {
                    MessageBox.Show(" This template data can be used ony in floor structure", null, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                if (combinationTemplateData.Data is CombinationsTemplateWall && CurrentCombinationStructure != CombinationStructure.Wall)
                {
                    MessageBox.Show(" This template data can be used ony in wall structure", null, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }

                // The template replaces the stored data for all three groups; the load cases stay
                // as they were, and each group is rebuilt against them.
                defaultCombination[CurrentCombinationStructure].CombinationsULS = combinationTemplateData.Data.CombinationsULS;
                defaultCombination[CurrentCombinationStructure].CombinationsSLS = combinationTemplateData.Data.CombinationsSLS;
                defaultCombination[CurrentCombinationStructure].CombinationsAccidental = combinationTemplateData.Data.CombinationsAccidental;

                ObservableCollection<CombinationsVM> combinationsCollection = GenerateCombinationsVM(defaultCombination[CurrentCombinationStructure].CombinationsULS, loadcasesVM[CurrentCombinationStructure], CurrentCombinationStructure);
                TypeCombinationsAll[CurrentCombinationStructure][CombinationGroup.ULS].Combinations = combinationsCollection;

                combinationsCollection = GenerateCombinationsVM(defaultCombination[CurrentCombinationStructure].CombinationsSLS, loadcasesVM[CurrentCombinationStructure], CurrentCombinationStructure);
                TypeCombinationsAll[CurrentCombinationStructure][CombinationGroup.SLS].Combinations = combinationsCollection;

                combinationsCollection = GenerateCombinationsVM(defaultCombination[CurrentCombinationStructure].CombinationsAccidental, loadcasesVM[CurrentCombinationStructure], CurrentCombinationStructure);
                TypeCombinationsAll[CurrentCombinationStructure][CombinationGroup.Accidental].Combinations = combinationsCollection;
                Combinations = TypeCombinationsAll[CurrentCombinationStructure][CurrentCombinationGroup].Combinations;
                Combination = Combinations.FirstOrDefault();
                UserTemplateName = combinationTemplateData.Name;
                RaisePropertyChanged(nameof(LoadCasesInCombiVMFiltered));
            }
        }

        /// <summary>
        /// True only in user mode with a non-empty template name.
        /// </summary>
        public bool IsUserTemplate
        {
            get
            {
                if (!string.IsNullOrEmpty(UserTemplateName) && UserCombinations)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        public string UserTemplateName
        {
            get => userTemplateName;
            set
            {
                if (string.Equals(userTemplateName, value, StringComparison.Ordinal))
                {
                    return;
                }

                userTemplateName = value;
                OnPropertyChanged(nameof(IsUserTemplate));
                OnPropertyChanged(nameof(UserTemplateName));
            }
        }

        /// <summary>
        /// The name dialog repeats until it is cancelled, the name is empty, or a file is written.
        /// Answering No to overwrite keeps ok true, so the dialog shows again. Saving also writes
        /// the current ULS formula and user flag into the arguments.
        /// </summary>
        private void OnActionSaveTemplate()
        {
            //save template
            TemplateName tName = new TemplateName();
            bool? ok = null;
            do
            {



                ok = new DialogWindow(true, false) { Title = Resources.UM_SaveTemplateAs, Button = MessageBoxButton.OKCancel, Content = new SaveTemplateFile() { DataContext = tName } }.ShowDialog();
                if (ok == true)
                {
                    if (string.IsNullOrEmpty(tName.Name))
                    {
                        break;
                    }

                    var data = new CombinationsTemplate();
                    IDictionary<CombinationGroup, TypeCombinationsViewModel> typeCombinations = TypeCombinationsAll[CurrentCombinationStructure];
                    // When the structure has no groups, data.Data is never assigned.
                    if (typeCombinations.Any())
                    {
                        args.CombinationsEditArgsStructure[CurrentCombinationStructure].CombinationsULS.CombinationsFormula = typeCombinations[CombinationGroup.ULS].CombinationsFormula;


                        args.CombinationsEditArgsStructure[CurrentCombinationStructure].UserCombinations = UserCombinationsStructure[CurrentCombinationStructure];

                        switch (CurrentCombinationStructure)
                        {
                            case CombinationStructure.Roof:
                                data.Data = new CombinationsTemplateRoof();
                                break;
                            case CombinationStructure.Wall:
                                data.Data = new CombinationsTemplateWall();
                                break;
                            case CombinationStructure.Floor:
                                data.Data = new CombinationsTemplateFloor();
                                break;
                        }

                        data.Data.CombinationsULS = typeCombinations[CombinationGroup.ULS].GetCombinations(UserCombinationsStructure[CurrentCombinationStructure]);
                        data.Data.CombinationsSLS = typeCombinations[CombinationGroup.SLS].GetCombinations(UserCombinationsStructure[CurrentCombinationStructure]);
                        data.Data.CombinationsAccidental = typeCombinations[CombinationGroup.Accidental].GetCombinations(UserCombinationsStructure[CurrentCombinationStructure]);
                    }

                    string applicationDataDir = "CombinationTemplates";
                    string dataDir = Path.Combine(Path.GetDirectoryName(PathHelper.GetLocalAppDataFolderDir()), "ZalveVan", applicationDataDir);
                    if (!Directory.Exists(dataDir))
                    {
                        Directory.CreateDirectory(dataDir);
                    }

                    // Each of the characters " \ / : | < > * ? becomes '#', so "A/B" is stored as
                    // A#B.xml, while the template keeps the typed name.
                    string templateNameSave = tName.Name.Replace('"', '#').Replace('\\', '#').Replace('/', '#').Replace(':', '#').Replace('|', '#').Replace('<', '#').Replace('>', '#').Replace('*', '#').Replace('?', '#');
                    data.Name = tName.Name;
                    if (File.Exists(Path.Combine(dataDir, templateNameSave + ".xml")))
                    {
                        if (MessageBox.Show(templateNameSave + " " + Resources.UM_ExistFile, null, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                        {
                            ModuleSerializer.SerializeObject(Path.Combine(dataDir, templateNameSave + ".xml"), data, typeof(CombinationsTemplate));
                            break;
                        }
                    }
                    else
                    {
                        ModuleSerializer.SerializeObject(Path.Combine(dataDir, templateNameSave + ".xml"), data, typeof(CombinationsTemplate));
                        break;
                    }
                }
            }
            while (ok == true);


        }

        /// <summary>
        /// The dialog edits shallow copies, so Cancel leaves the structure's load cases as they
        /// were unless the default button was used.
        /// </summary>
        private void OnActionLoadCaseTable()
        {
            var data = new List<LoadCaseVM>();

            foreach (var item in loadcasesVM[CurrentCombinationStructure])
            {
                data.Add(item.GetShallowCopy());
            }

            Action action = null;
            var dataContext = new LoadCasesViewModel
            {
                LoadCases = data
            };
            foreach (LoadCaseVM loadCasesVM in dataContext.LoadCases)
            {
                // The SK flag for the SLS value is set only for SK, the SLS group and a one-roof
                // building.
                loadCasesVM.UsePsi0SkSLS = CountryCode == CountryCode.SK && CurrentCombinationGroup == CombinationGroup.SLS && OneRoofBuilding_SK;
            }

            // The default button regenerates load cases and writes them into defaultCombination
            // and loadcasesVM at once, before OK or Cancel, then shows that same list in the
            // dialog.
            action = new Action(() =>
            {
                defaultCombination[CurrentCombinationStructure].LoadCases = combinationGenerator.GenerateDefaultLoadCases(countryCode, GetLoadCaseSettings(CurrentCombinationStructure));
                List<LoadCaseVM> lcvmList = GenerateLoadcaseVM(defaultCombination[CurrentCombinationStructure].LoadCases, CurrentCombinationStructure);
                loadcasesVM[CurrentCombinationStructure] = lcvmList;
                dataContext.LoadCases = null;
                dataContext.LoadCases = loadcasesVM[CurrentCombinationStructure];
            });


            var dialog = new DialogWindow(true, false)
            {
                Title = Resources.COMBI_LoadCasesTable,
                Button = MessageBoxButton.OKCancel,
                UserControlAction = action,
                UserControlText = () => Resources.COMBI_Default,
                Content = new LoadcasesView { DataContext = dataContext }
            }.ShowDialog();

            // After OK, a Yes answer rebuilds the current combinations against the edited load
            // cases and clears the template name; the event is logged after OK whatever the
            // answer.
            if (dialog == true)
            {
                if (MessageBox.Show(Resources.COMBI_CoeffWillBeChanged, null, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    UserTemplateName = "";
                    GenerateDefaultCombination(dataContext.LoadCases);
                }

                {
                    CLogEventInformationCombination cLogEventInformationCombination = new CLogEventInformationCombination();
                    cLogEventInformationCombination.CombiCoefficients = true;
                    CLogEventInformation cLogEventInformation = new CLogEventInformation()
                    {
                        EventAction = "Combination",
                        EventLabel = "ShowLoadCaseDialog",
                        CLogEventInformationCombination = cLogEventInformationCombination
                    };

                    LogEventInformationC(cLogEventInformation);
                }
            }
        }

        /// <summary>
        /// Refreshes HasErrors from the validator, then raises ErrorsChanged for the property the
        /// validator named.
        /// </summary>
        private void OnErrorsChanged(object sender, string propertyName)
        {
            HasErrors = _validator.HasErrors();
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
        }

        private void Validate(object sender, PropertyChangedEventArgs e)
        {
            ValidationError = Validate();
        }

        private string Validate()
        {
            string validationError = null;

            return validationError;
        }
    }
}
