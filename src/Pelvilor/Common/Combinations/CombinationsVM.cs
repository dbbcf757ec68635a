/*
 * Presents one load combination as an editable row. The constructor copies a Combination's fields
 * into change-notifying properties and expands its load cases into LoadCaseInCombiVM rows, with
 * Gamma and Psi factors taken from the shared LoadCaseVM list. GetData reverses this: it produces
 * a fresh Combination whose LoadCases carry Multiply flags and whose UserLoadCases carry each
 * row's own values. When the load cases change, TypeTypeOfLoadCaseInCombinationChanged snapshots
 * the rows through GetData, shifts the vertical and horizontal load situations according to which
 * load case types are present, rebuilds the rows from that snapshot and hands them to the parent
 * CombinationViewModel.
 */
using MyToolkit.Model;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.Resources.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Pelvilor.Common.Combinations
{
    public class CombinationsVM : ObservableObject
    {
        /// <summary>
        /// Text behind CombiInfo. It is either the stored text of the combination or, when that was
        /// empty, a default name built from the combination and the parent's country code.
        /// </summary>
        string combiInfo;
        /// <summary>
        /// True when the loaded combination already had CombiInfo text or when the CombiInfo setter
        /// changed the text. GetData writes CombiInfo back only when this is set, so a generated
        /// default name is never stored.
        /// </summary>
        private bool UserChanged;

        /// <summary>
        /// Parent view model. It supplies CountryCode for the SKSLS Psi choice and receives the
        /// rebuilt rows in TypeTypeOfLoadCaseInCombinationChanged.
        /// </summary>
        private CombinationViewModel _combinationViewModel;

        public CombinationViewModel CombinationViewModel
        {
            get => _combinationViewModel;
            set
            {
                if (Equals(_combinationViewModel, value)) return;
                _combinationViewModel = value;
                RaisePropertyChanged(() => CombinationViewModel);
            }
        }

        /// <summary>
        /// The LoadCases list of the combination given to the constructor. GetData looks up each
        /// row's Multiply flags here by TypeOfLoadCase.
        /// </summary>
        private List<LoadCaseInCombination> _loadCasesData;

        public List<LoadCaseInCombination> LoadCasesData
        {
            get => _loadCasesData;
            set
            {
                if (Equals(_loadCasesData, value)) return;
                _loadCasesData = value;
                RaisePropertyChanged(() => LoadCasesData);
            }
        }

        /// <summary>
        /// Load case definitions that GenerateLoadcaseVM matches by TypeOfLoadCase to read Name,
        /// Gamma, ξ and the Psi factors. The same list is passed on to every row it creates.
        /// </summary>
        private List<LoadCaseVM> _loadcasesVM;
        public List<LoadCaseVM> LoadCasesVM
        {
            get => _loadcasesVM;
            set
            {
                if (Equals(_loadcasesVM, value)) return;
                _loadcasesVM = value;
                RaisePropertyChanged(() => LoadCasesVM);
            }
        }

        /// <summary>
        /// Starts as an empty collection, so the property is never null before the constructor
        /// builds the rows.
        /// </summary>
        private ObservableCollection<LoadCaseInCombiVM> _loadcasesInCombiVM = new ObservableCollection<LoadCaseInCombiVM>();

        public ObservableCollection<LoadCaseInCombiVM> LoadCasesInCombiVM
        {
            get => _loadcasesInCombiVM;
            set
            {
                if (Equals(_loadcasesInCombiVM, value)) return;
                _loadcasesInCombiVM = value;
                RaisePropertyChanged(() => LoadCasesInCombiVM);
            }
        }

        /// <summary>
        /// The data object passed to the constructor. TypeTypeOfLoadCaseInCombinationChanged
        /// changes its load situations in place, so the setter below does not run for those edits.
        /// </summary>
        private Combination _combination;
        public Combination Combination
        {
            get => _combination;

            // TypeCombination and Identification are computed from this object, so their change
            // events are raised together with its own.
            private set
            {
                if (Equals(_combination, value)) return;
                _combination = value;
                RaisePropertyChanged(() => TypeCombination);
                RaisePropertyChanged(() => Identification);
                RaisePropertyChanged(() => Combination);
            }
        }

        private bool _isCombinationUsed;
        public bool IsCombinationUsed
        {
            get => _isCombinationUsed;
            set
            {
                if (_isCombinationUsed == value) return;
                _isCombinationUsed = value;
                RaisePropertyChanged(() => IsCombinationUsed);
            }
        }

        /// <summary>
        /// Backing fields for the plain properties at the end of the class. The constructor copies
        /// them from the Combination and GetData copies them back.
        /// </summary>
        private int _id;
        private string _name;
        private int _index;
        private string _description;
        private CombinationFormula _combinationFormula;
        private CombinationType _combinationType;
        private LoadSituationType? _loadSituation;
        private LoadSituationType? _loadSituationHorizontal;
        private CombinationStructure _combinationStructure;
        private DeflectionDirection _deflectionDirection;


        public CombinationsVM(CombinationViewModel combinationViewModel, Combination data, List<LoadCaseVM> LoadCases, int index)
        {
            Id = data.Id;
            Name = data.Name;
            this.Index = index;

            // A null or empty stored text gets a generated default name, and UserChanged stays
            // false.
            if (string.IsNullOrEmpty(data.CombiInfo))
            {
                combiInfo = CombinationHelper.GetDefaulCombinationName(data, combinationViewModel.CountryCode);
            }
            else
            {
                combiInfo = data.CombiInfo;
                UserChanged = true;
            }
            // GetDescription returns an empty string for any combination, so Description always
            // starts empty here.
            Description = GetDescription(data);
            CombinationFormula = data.CombinationFormula;
            CombinationType = data.CombinationType;
            LoadSituation = data.LoadSituation;
            LoadSituationHorizontal = data.LoadSituationHorizontal;
            IsCombinationUsed = data.IsCombinationUsed;
            // GenerateLoadcaseVM reads LoadCasesVM and CombinationViewModel.CountryCode, so both
            // are assigned before the call below.
            LoadCasesVM = LoadCases;
            CombinationStructure = data.CombinationStructure;
            DeflectionDirection = data.DeflectionDirection;
            LoadCasesData = data.LoadCases;
            this.CombinationViewModel = combinationViewModel;

            Combination = data;
            // Builds the initial rows. Because the constructor passes data directly, the rows come
            // from UserLoadCases when that list exists and from the Multiply flags otherwise.
            GenerateLoadcaseVM(data);
        }

        public string Identification
        {
            get
            {
                // With the talvedex command-line switch the label also shows Id and both load
                // situations. Otherwise it shows only the short name and Index.
                if (CommandLineArgs.Contains("talvedex"))
                {
                    // With Index 3 and Id 12 this yields the short name followed by "3 (12) ("
                    // plus TypeCombination and ")".
                    return Resources.Properties.Resources.CombinationShortName + Index + " (" + Id + ") (" + TypeCombination + ")";
                }
                else
                {
                    return Resources.Properties.Resources.CombinationShortName + Index;
                }
            }
        }
        

        public string TypeCombination
        {
            get
            {
                // A null load situation adds empty text, so a missing vertical situation leaves
                // the result starting with the space.
                return Combination.LoadSituation + " " + Combination.LoadSituationHorizontal;
            }
        }

        string GetDescription(Combination cc)
        {
            return "";
        }

        /// <summary>
        /// Generovani seznamu LoadCases pro radek kombinace
        /// </summary>
        public void GenerateLoadcaseVM(Combination data)
        {
            // Replaces the whole collection, so edits held in earlier rows are lost unless they
            // were read out through GetData first.
            LoadCasesInCombiVM = new ObservableCollection<LoadCaseInCombiVM>();
            // UserLoadCases is present when the data came from GetData or was stored with explicit
            // rows. Those rows then keep their own factors, and LoadCasesVM only serves as the
            // list handed to each row.
            if (data.UserLoadCases != null)
            {
                foreach (var lcfc in data.UserLoadCases)
                {
                    LoadCaseInCombiVM lcC = new LoadCaseInCombiVM(this, data, LoadCasesVM, lcfc.TypeOfLoadCase);
                    lcC.Name = lcfc.Name;
                    lcC.Gamma = lcfc.Gamma;
                    // Permanent cases take ξ as their Psi. Variable cases take Psi0, or Psi0SkSLS
                    // when the combination is SKSLS and the country is CZ.
                    if (lcfc.TypeOfLoadCase.IsPermanent())
                    {
                        lcC.Psi = lcfc.ξ;
                    }
                    else if (data.CombinationType == 
                        CombinationType.SKSLS && 
                        this.CombinationViewModel.CountryCode == CountryCode.CZ)
                    {
                        lcC.Psi = lcfc.Psi0SkSLS;
                    }
                    else
                    {
                        lcC.Psi = lcfc.Psi0;
                    }
                    this.LoadCasesInCombiVM.Add(lcC);
                }
            }
            else
            {
                // Without user rows, each LoadCaseInCombination gives a type and Multiply flags,
                // and the factors come from the matching LoadCaseVM.
                foreach (var lcC in data.LoadCases)
                {
                    float? loadpsi;
                    loadpsi = null;
                    // Only the first definition of a type is used. A type with no definition in
                    // LoadCasesVM produces no row at all.
                    var lc = LoadCasesVM.FirstOrDefault(l => l.TypeOfLoadCase == lcC.TypeOfLoadCase);
                    if (lc != null)
                    {
                        LoadCaseInCombiVM lcc = new LoadCaseInCombiVM(this, data, LoadCasesVM, lcC.TypeOfLoadCase);
                        lcc.Name = lc.Name;
                        // A permanent case whose flags match none of the checks below keeps Psi 0.
                        lcc.Psi = 0f;
                        if (lcC.TypeOfLoadCase.IsPermanent())
                        {
                            // The flag checks run in order Gamma, zero, Psi0, Psi1, Psi2, and each
                            // later match overwrites the earlier values. For example, Gamma with ξ
                            // (with HasFlag(zero) and the Psi flags false) gives Gamma = lc.Gamma
                            // and Psi = lc.ξ, while adding Psi1 ends with Gamma 1 and Psi =
                            // lc.Psi1.
                            if (lcC.Multiply.HasFlag(Multiply.Gamma))
                            {
                                lcc.Gamma = lc.Gamma;
                                if (lcC.Multiply.HasFlag(Multiply.ξ))
                                {
                                    lcc.Psi = lc.ξ;
                                }
                                else
                                {
                                    lcc.Psi = 1;
                                }
                            }
                            if (lcC.Multiply.HasFlag(Multiply.zero))
                            {
                                lcc.Gamma = 1;
                                lcc.Psi = 1;
                                if (lcC.Multiply.HasFlag(Multiply.ξ))
                                {
                                    lcc.Psi = lc.ξ;
                                }
                            }
                            // A Psi flag resets Gamma to 1, so a permanent case never carries both
                            // its own Gamma and a Psi0, Psi1 or Psi2 factor.
                            if (lcC.Multiply.HasFlag(Multiply.Psi0))
                            {
                                lcc.Gamma = 1;
                                if (data.CombinationType == CombinationType.SKSLS && 
                                    this.CombinationViewModel.CountryCode == CountryCode.CZ)
                                {
                                    lcc.Psi = lc.Psi0SkSLS;
                                }
                                else
                                {
                                    lcc.Psi = lc.Psi0;
                                }
                            }
                            if (lcC.Multiply.HasFlag(Multiply.Psi1))
                            {
                                lcc.Gamma = 1;
                                lcc.Psi = lc.Psi1;
                            }
                            if (lcC.Multiply.HasFlag(Multiply.Psi2))
                            {
                                lcc.Gamma = 1;
                                lcc.Psi = lc.Psi2;
                            }
                        }
                        else
                        {
                            // Variable cases start at Gamma 1 and Psi 1. Psi changes only when one
                            // of the Psi flags supplies a value.
                            lcc.Gamma = 1;
                            lcc.Psi = 1;
                            if (lcC.Multiply.HasFlag(Multiply.Gamma))
                            {
                                lcc.Gamma = lc.Gamma;

                            }
                            if(lcC.Multiply.HasFlag(Multiply.zero))
                            {
                                lcc.Gamma = 1;
                                if (lcC.Multiply.HasFlag(Multiply.ξ))
                                {
                                    lcc.Psi = 1;
                                }
                            }
                            // loadpsi collects the Psi factor, and the last matching flag wins, so
                            // Psi2 beats Psi1 and Psi1 beats Psi0. Example: Gamma with Psi0 for an
                            // SKSLS combination in CZ gives Gamma = lc.Gamma and Psi =
                            // lc.Psi0SkSLS.
                            if (lcC.Multiply.HasFlag(Multiply.Psi0))
                            {
                                if (data.CombinationType == CombinationType.SKSLS && 
                                    this.CombinationViewModel.CountryCode == CountryCode.CZ)
                                {
                                    loadpsi = lc.Psi0SkSLS;
                                }
                                else
                                {
                                    loadpsi = lc.Psi0;
                                }
                            }
                            if (lcC.Multiply.HasFlag(Multiply.Psi1))
                            {
                                loadpsi = lc.Psi1;
                            }
                            if (lcC.Multiply.HasFlag(Multiply.Psi2))
                            {
                                loadpsi = lc.Psi2;
                            }
                            // When no Psi flag matched, loadpsi stays null and the Psi of 1 set
                            // above remains.
                            if (loadpsi != null)
                            {
                                lcc.Psi = (float)loadpsi;
                            }
                        }
                        this.LoadCasesInCombiVM.Add(lcc);
                    }
                }
            }
            // Signals the property again once the collection is filled. The setter's notification
            // above fired while the collection was still empty.
            base.RaisePropertyChanged("LoadCasesInCombiVM");
        }

        /// <summary>
        /// Builds a new Combination from the current state rather than editing the one passed to
        /// the constructor. The result always has a non-null UserLoadCases list, so feeding it to
        /// GenerateLoadcaseVM takes the user-row branch.
        /// </summary>
        internal Combination GetData()
        {
            var c = new Combination();
            c.Name = Name;
            c.Id = Id;
            c.Index = this.Index;
            c.Description = Description;
            c.CombinationFormula = CombinationFormula;
            c.CombinationType = CombinationType;
            c.LoadSituation = LoadSituation;
            c.LoadSituationHorizontal = LoadSituationHorizontal;
            c.CombinationStructure = CombinationStructure;
            c.DeflectionDirection = DeflectionDirection;
            c.IsCombinationUsed = IsCombinationUsed;
            c.LoadCases = new List<LoadCaseInCombination>();
            c.UserLoadCases = new List<LoadCase>();
            foreach (var lc in this.LoadCasesInCombiVM)
            {
                LoadCaseInCombination tlc = new LoadCaseInCombination();
                // Multiply flags are not kept on the rows. They are recovered from the original
                // LoadCasesData by type, using the first entry of that type.
                var load = LoadCasesData.FirstOrDefault(l => l.TypeOfLoadCase == lc.TypeOfLoadCase);
                tlc.TypeOfLoadCase = lc.TypeOfLoadCase;
                if (load != null)
                {
                    tlc.Multiply = load.Multiply;
                }
                else
                {
                    // A row whose type is absent from LoadCasesData is written with Gamma as its
                    // only flag.
                    tlc.Multiply = Multiply.Gamma;
                }
                c.LoadCases.Add(tlc);
                // Each row also stores its own current values, so factors edited in the grid
                // survive a round trip through GenerateLoadcaseVM.
                LoadCase userlc = lc.GetData();
                c.UserLoadCases.Add(userlc);
            }
            if (UserChanged)
            {
                c.CombiInfo = combiInfo;
            }
            return c;
        }

        /// <summary>
        /// The data parameter is not read. The current state of the rows, taken through GetData,
        /// drives both the situation changes and the rebuild.
        /// </summary>
        internal void TypeTypeOfLoadCaseInCombinationChanged(Combination data)
        {
            // Snapshot taken before anything changes. Regenerating later from data1 keeps the
            // values currently shown in the rows.
            Combination data1 = this.GetData();
            // Switches on the load situation stored in the Combination object, not on the
            // LoadSituation property. Within each case a later matching check overrides an earlier
            // one, and situations not listed, including null, stay unchanged.
            switch (this.Combination.LoadSituation)
            {
                case LoadSituationType.PrimaryOrthogonal:
                    if(data1.LoadCases.FirstOrDefault(c => c.TypeOfLoadCase == TypeOfLoadCase.ImposedLoadExcluded) != null)
                    {
                        Combination.LoadSituation = LoadSituationType.SecondaryOrthogonalIncluded;
                    }
                    if(data1.LoadCases.FirstOrDefault(c => c.TypeOfLoadCase == TypeOfLoadCase.ILh) != null)
                    {
                        Combination.LoadSituation = LoadSituationType.SecondaryOrthogonalIncluded;
                    }
                    break;
                // With ImposedLoadIncluded present the situation becomes PrimaryOrthogonal. If
                // ImposedLoadExcluded is also present, the second check sets it back, so it stays
                // SecondaryOrthogonalIncluded.
                case LoadSituationType.SecondaryOrthogonalIncluded:
                    if(data1.LoadCases.FirstOrDefault(c => c.TypeOfLoadCase == TypeOfLoadCase.ImposedLoadIncluded) != null)
                    {
                        Combination.LoadSituation = LoadSituationType.PrimaryOrthogonal;
                    }
                    if(data1.LoadCases.FirstOrDefault(c => c.TypeOfLoadCase == TypeOfLoadCase.ImposedLoadExcluded) != null)
                    {
                        Combination.LoadSituation = LoadSituationType.SecondaryOrthogonalIncluded;
                    }
                    break;
                // Example: ImposedLoadExcluded together with Snow first yields MaxPlusSingle, and
                // the snow check then ends at MaxPlusMax, because snow takes precedence.
                case LoadSituationType.SinglePlusMax:
                    Combination.LoadSituation = LoadSituationType.SinglePlusMax;
                    if (data1.LoadCases.FirstOrDefault(c => c.TypeOfLoadCase == TypeOfLoadCase.ImposedLoadExcluded) != null)
                    {
                        Combination.LoadSituation = LoadSituationType.MaxPlusSingle;
                    }
                    if (data1.LoadCases.FirstOrDefault(c => c.TypeOfLoadCase == TypeOfLoadCase.Snow) != null ||
                        data1.LoadCases.FirstOrDefault(c => c.TypeOfLoadCase == TypeOfLoadCase.SnowAccidental) != null)
                    {
                        Combination.LoadSituation = LoadSituationType.MaxPlusMax;
                    }
                    break;
                case LoadSituationType.MaxPlusSingle:
                    if (data1.LoadCases.FirstOrDefault(c => c.TypeOfLoadCase == TypeOfLoadCase.ImposedLoadIncluded) != null)
                    {
                        Combination.LoadSituation = LoadSituationType.SinglePlusMax;
                    }
                    if (data1.LoadCases.FirstOrDefault(c => c.TypeOfLoadCase == TypeOfLoadCase.Snow) != null ||
                        data1.LoadCases.FirstOrDefault(c => c.TypeOfLoadCase == TypeOfLoadCase.SnowAccidental) != null)
                    {
                        Combination.LoadSituation = LoadSituationType.MaxPlusMax;
                    }
                    break;
                // With Snow or SnowAccidental present these situations stay as they are. Without
                // snow, ImposedLoadExcluded wins over ImposedLoadIncluded because it is checked
                // last.
                case LoadSituationType.MaxPlusMax:
                case LoadSituationType.MaxPlusMaxIncluded:
                    if (data1.LoadCases.FirstOrDefault(c => c.TypeOfLoadCase == TypeOfLoadCase.Snow) == null &&
                        data1.LoadCases.FirstOrDefault(c => c.TypeOfLoadCase == TypeOfLoadCase.SnowAccidental) == null)
                    {
                        if (data1.LoadCases.FirstOrDefault(c => c.TypeOfLoadCase == TypeOfLoadCase.ImposedLoadIncluded) != null)
                        {
                            Combination.LoadSituation = LoadSituationType.SinglePlusMax;
                        }
                        if (data1.LoadCases.FirstOrDefault(c => c.TypeOfLoadCase == TypeOfLoadCase.ImposedLoadExcluded) != null)
                        {
                            Combination.LoadSituation = LoadSituationType.MaxPlusSingle;
                        }
                    }
                    break;
            }
            // Same scheme for the horizontal situation, using the horizontal-wind imposed load
            // types. Here either ImposedLoadIncludedHorizontalWind or ImposedLoadCatK moves
            // SecondaryOrthogonalIncluded to PrimaryOrthogonal.
            switch (this.Combination.LoadSituationHorizontal)
            {
                case LoadSituationType.PrimaryOrthogonal:
                    if (data1.LoadCases.FirstOrDefault(c => c.TypeOfLoadCase == TypeOfLoadCase.ImposedLoadExcludedHorizontalWind) != null)
                    {
                        Combination.LoadSituationHorizontal = LoadSituationType.SecondaryOrthogonalIncluded;
                    }
                    if(data1.LoadCases.FirstOrDefault(c => c.TypeOfLoadCase == TypeOfLoadCase.ILh) != null)
                    {
                        Combination.LoadSituationHorizontal = LoadSituationType.SecondaryOrthogonalIncluded;
                    }
                    break;
                case LoadSituationType.SecondaryOrthogonalIncluded:
                    if(data1.LoadCases.FirstOrDefault(c => c.TypeOfLoadCase == TypeOfLoadCase.ImposedLoadIncludedHorizontalWind) != null)
                    {
                        Combination.LoadSituationHorizontal = LoadSituationType.PrimaryOrthogonal;
                    }
                    if(data1.LoadCases.FirstOrDefault(c => c.TypeOfLoadCase == TypeOfLoadCase.ImposedLoadCatK) != null)
                    {
                        Combination.LoadSituationHorizontal = LoadSituationType.PrimaryOrthogonal;
                    }
                    break;
                case LoadSituationType.SinglePlusMax:
                    Combination.LoadSituationHorizontal = LoadSituationType.SinglePlusMax;
                    if (data1.LoadCases.FirstOrDefault(c => c.TypeOfLoadCase == TypeOfLoadCase.ImposedLoadExcludedHorizontalWind) != null)
                    {
                        Combination.LoadSituationHorizontal = LoadSituationType.MaxPlusSingle;
                    }
                    if (data1.LoadCases.FirstOrDefault(c => c.TypeOfLoadCase == TypeOfLoadCase.Snow) != null ||
                        data1.LoadCases.FirstOrDefault(c => c.TypeOfLoadCase == TypeOfLoadCase.SnowAccidental) != null)
                    {
                        Combination.LoadSituationHorizontal = LoadSituationType.MaxPlusMax;
                    }
                    break;
                // The situation is first set to MaxPlusSingle again. The checks below can then
                // replace it with SinglePlusMax or, when snow is present, MaxPlusMax.
                case LoadSituationType.MaxPlusSingle:
                    Combination.LoadSituationHorizontal = LoadSituationType.MaxPlusSingle;
                    if (data1.LoadCases.FirstOrDefault(c => c.TypeOfLoadCase == TypeOfLoadCase.ImposedLoadIncludedHorizontalWind) != null)
                    {
                        Combination.LoadSituationHorizontal = LoadSituationType.SinglePlusMax;
                    }
                    if (data1.LoadCases.FirstOrDefault(c => c.TypeOfLoadCase == TypeOfLoadCase.Snow) != null ||
                        data1.LoadCases.FirstOrDefault(c => c.TypeOfLoadCase == TypeOfLoadCase.SnowAccidental) != null)
                    {
                        Combination.LoadSituationHorizontal = LoadSituationType.MaxPlusMax;
                    }
                    break;
                case LoadSituationType.MaxPlusMax:
                case LoadSituationType.MaxPlusMaxIncluded:
                    if (data1.LoadCases.FirstOrDefault(c => c.TypeOfLoadCase == TypeOfLoadCase.Snow) == null &&
                        data1.LoadCases.FirstOrDefault(c => c.TypeOfLoadCase == TypeOfLoadCase.SnowAccidental) == null)
                    {
                        if (data1.LoadCases.FirstOrDefault(c => c.TypeOfLoadCase == TypeOfLoadCase.ImposedLoadIncludedHorizontalWind) != null)
                        {
                            Combination.LoadSituationHorizontal = LoadSituationType.SinglePlusMax;
                        }
                        if (data1.LoadCases.FirstOrDefault(c => c.TypeOfLoadCase == TypeOfLoadCase.ImposedLoadExcludedHorizontalWind) != null)
                        {
                            Combination.LoadSituationHorizontal = LoadSituationType.MaxPlusSingle;
                        }
                    }
                    break;
            }

            // Copies the new situations into the notifying properties so the bindings update.
            // GetData reads these properties, not the Combination object.
            LoadSituation = Combination.LoadSituation;
            LoadSituationHorizontal = Combination.LoadSituationHorizontal;

            // Clears the parent's list before the rows are rebuilt. The rebuilt collection is then
            // given to both the parent's Combination entry and the parent itself, and the filtered
            // view is reset to null.
            this.CombinationViewModel.LoadCasesInCombiVM = null;
            GenerateLoadcaseVM(data1);
            CombinationViewModel.Combination.LoadCasesInCombiVM = LoadCasesInCombiVM;
            this.CombinationViewModel.LoadCasesInCombiVM = LoadCasesInCombiVM;
            this.CombinationViewModel.LoadCasesInCombiVMFiltered = null;
            // Identification depends on TypeCombination, which changed through an in-place edit
            // that raised no event, so it is raised by hand.
            this.RaisePropertyChanged("Identification");
            this.RaisePropertyChanged("LoadCasesInCombiVM");
            this.RaisePropertyChanged("LoadCasesVM");
        }

        public int Id
        {
            get => _id;
            set
            {
                if (_id == value) return;
                _id = value;
                // Identification includes Id in the talvedex format, so it is refreshed along with
                // Id.
                RaisePropertyChanged(() => Identification);
                RaisePropertyChanged(() => Id);
            }
        }

        public string Name
        {
            get => _name;
            set
            {
                if (String.Equals(_name, value, StringComparison.Ordinal)) return;
                _name = value;
                RaisePropertyChanged(() => Name);
            }
        }

        public int Index
        {
            get => _index;
            set
            {
                if (_index == value) return;
                _index = value;
                // Identification always includes Index, so it is refreshed along with Index.
                RaisePropertyChanged(() => Identification);
                RaisePropertyChanged(() => Index);
            }
        }

        public string CombiInfo  
        {
            get => combiInfo;
            set
            {
                if (combiInfo != value)
                {
                    // Any real change counts as a user edit, so GetData will store the text from
                    // now on, even if it matches the generated default name.
                    UserChanged = true;
                    combiInfo = value;
                    RaisePropertyChanged(() => CombiInfo);
                }
            }
        }

        public string Description
        {
            get => _description;
            set
            {
                if (String.Equals(_description, value, StringComparison.Ordinal)) return;
                _description = value;
                RaisePropertyChanged(() => Description);
            }
        }

        public CombinationFormula CombinationFormula
        {
            get => _combinationFormula;
            set
            {
                if (_combinationFormula == value) return;
                _combinationFormula = value;
                RaisePropertyChanged(() => CombinationFormula);
            }
        }

        public CombinationType CombinationType
        {
            get => _combinationType;
            set
            {
                if (_combinationType == value) return;
                _combinationType = value;
                RaisePropertyChanged(() => CombinationType);
            }
        }

        public LoadSituationType? LoadSituation
        {
            get => _loadSituation;
            set
            {
                // Equals on the boxed nullable values treats two nulls as equal and a null against
                // a value as different.
                if (Equals(_loadSituation, value)) return;
                _loadSituation = value;
                RaisePropertyChanged(() => LoadSituation);
            }
        }

        public LoadSituationType? LoadSituationHorizontal
        {
            get => _loadSituationHorizontal;
            set
            {
                if (Equals(_loadSituationHorizontal, value)) return;
                _loadSituationHorizontal = value;
                RaisePropertyChanged(() => LoadSituationHorizontal);
            }
        }

        public CombinationStructure CombinationStructure
        {
            get => _combinationStructure;
            set
            {
                if (_combinationStructure == value) return;
                _combinationStructure = value;
                RaisePropertyChanged(() => CombinationStructure);
            }
        }

        public DeflectionDirection DeflectionDirection
        {
            get => _deflectionDirection;
            set
            {
                if (_deflectionDirection == value) return;
                _deflectionDirection = value;
                RaisePropertyChanged(() => DeflectionDirection);
            }
        }
    }
}
