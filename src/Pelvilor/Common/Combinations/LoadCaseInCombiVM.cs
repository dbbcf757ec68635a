/*
 * Represents one load case row inside a combination for data binding: it holds the row's type,
 * name, description and Psi and Gamma factors, raises change notifications for them, and turns
 * itself back into a DataModel LoadCase through GetData. The row handles its own PropertyChanged
 * event to pass each TypeOfLoadCase change on to the parent CombinationsVM. LoadCasesTypeList
 * builds the choices for this row's type picker once, on first read, from the shared loadCases
 * list. While building it, types that clash with those already in the combination are disabled,
 * such as a type already present or the other half of the WUr/WPr, WUw/WPw and SAd1/SAd2 pairs.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Pelvilor.DataModel;

namespace Pelvilor.Common.Combinations
{
    [DebuggerDisplay("TypeOfLoadCase{TypeOfLoadCase}: Gamma{Gamma}: Psi{Psi}")]
    public class LoadCaseInCombiVM : global::MyToolkit.Model.ObservableObject
    {
        /// <summary>
        /// Keeps references to the parent, the combination and the load case list, not copies, so
        /// InitLoadCasesTypeList sees whatever they hold when it first runs. The field assignment
        /// here raises nothing; only TypeOfLoadCase changes made later through the setter reach
        /// OnPropertyChanged.
        /// </summary>
        public LoadCaseInCombiVM(CombinationsVM parent, Combination data, List<LoadCaseVM> loadCases, global::Pelvilor.DataModel.TypeOfLoadCase typeOfLoadCase)
        {
            this.parent = parent;
            this.data = data;
            this.loadCases = loadCases;
            this.typeOfLoadCase = typeOfLoadCase;
            PropertyChanged += OnPropertyChanged;
        }

        /// <summary>
        /// Joins the LoadCaseShortName resource with IndexOfLoadCase of the current type, so it
        /// changes whenever TypeOfLoadCase does, which is why that setter raises Identification.
        /// </summary>
        public string Identification => Resources.Properties.Resources.LoadCaseShortName + TypeOfLoadCase.IndexOfLoadCase();

        private string name;
        public string Name
        {
            get { return name; }
            set
            {
                // Ordinal comparison: a change in letter case alone counts as a change and is
                // raised, while two nulls are equal and raise nothing.
                if (string.Equals(name, value, System.StringComparison.Ordinal)) return;
                name = value;
                RaisePropertyChanged(nameof(Psi));
                RaisePropertyChanged(nameof(Name));
            }
        }

        private string _description;
        public string Description
        {
            get { return _description; }
            set
            {
                if (string.Equals(_description, value, System.StringComparison.Ordinal)) return;
                _description = value;
                RaisePropertyChanged(nameof(Description));
            }
        }

        private global::Pelvilor.DataModel.TypeOfLoadCase typeOfLoadCase;
        public global::Pelvilor.DataModel.TypeOfLoadCase TypeOfLoadCase
        {
            get { return typeOfLoadCase; }
            set
            {
                if (typeOfLoadCase == value) return;
                typeOfLoadCase = value;
                // The dependent notifications go out before TypeOfLoadCase itself, so bindings to
                // Identification and LoadCasesTypeList refresh before OnPropertyChanged hands the
                // change to the parent.
                RaisePropertyChanged(nameof(Identification));
                RaisePropertyChanged(nameof(LoadCasesTypeList));
                RaisePropertyChanged(nameof(TypeOfLoadCase));
            }
        }

        /// <summary>
        /// Re-entry guard for OnPropertyChanged: while the parent is handling one type change, any
        /// TypeOfLoadCase notification raised on this row during that call is ignored instead of
        /// calling the parent again.
        /// </summary>
        bool canRunOnPropertyChanged = true;
        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Matches the literal property name, which equals nameof(TypeOfLoadCase). If the
            // property is renamed and this string is not, the parent is no longer notified.
            if (e.PropertyName == "TypeOfLoadCase" && canRunOnPropertyChanged)
            {
                canRunOnPropertyChanged = false;
                // Passes the whole Combination rather than this row, so the parent works from the
                // combination's data.
                parent.TypeTypeOfLoadCaseInCombinationChanged(data);
                canRunOnPropertyChanged = true;
            }
        }

        private float psi;
        public float Psi
        {
            get
            {
                return psi;
            }
            set
            {
                // Exact float comparison. Setting 0.35f twice raises once, but NaN never equals
                // itself, so assigning NaN raises the notification every time.
                if (psi == value) return;
                psi = value;
                RaisePropertyChanged(nameof(Psi));
            }
        }

        private float gamma;
        public float Gamma
        {
            get { return gamma; }
            set
            {
                // Same exact comparison as Psi, with the same NaN behaviour.
                if (gamma == value) return;
                gamma = value;
                RaisePropertyChanged(nameof(Gamma));
            }
        }

        /// <summary>
        /// Cache for LoadCasesTypeList; it stays null until the getter first runs
        /// InitLoadCasesTypeList, and nothing in this class sets it back to null.
        /// </summary>
        IList<ListItemData> loadCasesTypeList;
        readonly CombinationsVM parent;
        private readonly Combination data;
        private List<LoadCaseVM> loadCases;

        /// <summary>
        /// Builds a fresh LoadCase on each call, and where Psi lands depends on the type. For a
        /// type that IsPermanent accepts, Psi goes to ξ and Psi0 is not set. Otherwise Psi goes to
        /// both Psi0 and Psi0SkSLS: Psi 0.7 on a non-permanent type gives Psi0 = 0.7 and Psi0SkSLS
        /// = 0.7, with ξ not set. Description is not copied.
        /// </summary>
        internal LoadCase GetData()
        {
            var loadCase = new LoadCase();
            loadCase.Gamma = Gamma;
            if (TypeOfLoadCase.IsPermanent())
            {
                loadCase.ξ = Psi;
            }
            else
            {
                loadCase.Psi0 = Psi;
                loadCase.Psi0SkSLS = Psi;
            }
            loadCase.TypeOfLoadCase = TypeOfLoadCase;
            loadCase.Name = Name;
            return loadCase;
        }

        public IEnumerable<ListItemData> LoadCasesTypeList
        {
            get
            {
                // Built on first read and returned from the cache after that.
                if (loadCasesTypeList == null)
                {
                    InitLoadCasesTypeList();
                }
                return loadCasesTypeList;
            }
        }

        private void InitLoadCasesTypeList()
        {
            loadCasesTypeList = new List<ListItemData>();
            // Set only when the combination is Atic with direction Cas2, so it either holds Cas2
            // or stays null.
            DeflectionDirection? deflectionDirection = null;
            if (data.CombinationType == global::Pelvilor.DataModel.Purlins.CombinationType.Atic && data.DeflectionDirection == DeflectionDirection.Cas2)
            {
                deflectionDirection = data.DeflectionDirection;
            }
            foreach (var loadCase in loadCases)
            {
                var isEditable = true;
                // Types outside AvailableLoadCases are left out of the list entirely rather than
                // added as disabled; a null AvailableLoadCases lets every type through.
                if (parent.CombinationViewModel.AvailableLoadCases == null
                    || parent.CombinationViewModel.AvailableLoadCases.Contains(loadCase.TypeOfLoadCase))
                {
                    // Each rule below can only switch isEditable off, and all of them run once per
                    // entry of data.LoadCases. If data.LoadCases is empty, the loop does nothing
                    // and every candidate stays enabled.
                    foreach (var loadCaseInCombination in data.LoadCases)
                    {
                        // A type already in the combination is disabled and the scan stops, since
                        // no later rule can enable it again.
                        if (loadCaseInCombination.TypeOfLoadCase == loadCase.TypeOfLoadCase)
                        {
                            isEditable = false;
                            break;
                        }
                        if (deflectionDirection.HasValue)
                        {
                            if (deflectionDirection.Value == DeflectionDirection.Cas1)
                            {
                                if (loadCase.TypeOfLoadCase == TypeOfLoadCase.WPr
                                    || loadCase.TypeOfLoadCase == TypeOfLoadCase.WUr)
                                {
                                    isEditable = false;
                                }
                            }
                            // For an Atic/Cas2 combination, WPw and WUw are disabled as soon as
                            // data.LoadCases has any entry.
                            if (deflectionDirection.Value == DeflectionDirection.Cas2)
                            {
                                if (loadCase.TypeOfLoadCase == TypeOfLoadCase.WPw
                                    || loadCase.TypeOfLoadCase == TypeOfLoadCase.WUw)
                                {
                                    isEditable = false;
                                }
                            }
                        }
                        // Unless this row is itself WUr or WPr, a candidate from that pair is
                        // disabled when its partner is already in the combination; for example,
                        // WUr is greyed out when WPr is present. A row that already holds one of
                        // the pair can still switch to the other.
                        if (typeOfLoadCase != TypeOfLoadCase.WUr && typeOfLoadCase != TypeOfLoadCase.WPr)
                        {
                            if (loadCase.TypeOfLoadCase == TypeOfLoadCase.WUr && loadCaseInCombination.TypeOfLoadCase == TypeOfLoadCase.WPr)
                            {
                                isEditable = false;
                            }
                            if (loadCase.TypeOfLoadCase == TypeOfLoadCase.WPr && loadCaseInCombination.TypeOfLoadCase == TypeOfLoadCase.WUr)
                            {
                                isEditable = false;
                            }
                        }
                        // Same rule for the WUw/WPw pair.
                        if (typeOfLoadCase != TypeOfLoadCase.WUw && typeOfLoadCase != TypeOfLoadCase.WPw)
                        {
                            if (loadCase.TypeOfLoadCase == TypeOfLoadCase.WUw && loadCaseInCombination.TypeOfLoadCase == TypeOfLoadCase.WPw)
                            {
                                isEditable = false;
                            }
                            if (loadCase.TypeOfLoadCase == TypeOfLoadCase.WPw && loadCaseInCombination.TypeOfLoadCase == TypeOfLoadCase.WUw)
                            {
                                isEditable = false;
                            }
                        }
                        // When this row is SAd1 and the combination holds SAd2, or the reverse,
                        // the test does not look at the candidate's type, so every candidate in
                        // the list is disabled.
                        if (typeOfLoadCase == TypeOfLoadCase.SAd1 || typeOfLoadCase == TypeOfLoadCase.SAd2)
                        {
                            if (typeOfLoadCase == TypeOfLoadCase.SAd1 && loadCaseInCombination.TypeOfLoadCase == TypeOfLoadCase.SAd2)
                            {
                                isEditable = false;
                            }
                            if (typeOfLoadCase == TypeOfLoadCase.SAd2 && loadCaseInCombination.TypeOfLoadCase == TypeOfLoadCase.SAd1)
                            {
                                isEditable = false;
                            }
                        }
                        else
                        {
                            // For any other row, only the opposite SAd candidate is disabled when
                            // one of the pair is present.
                            if (loadCase.TypeOfLoadCase == TypeOfLoadCase.SAd1 && loadCaseInCombination.TypeOfLoadCase == TypeOfLoadCase.SAd2)
                            {
                                isEditable = false;
                            }
                            if (loadCase.TypeOfLoadCase == TypeOfLoadCase.SAd2 && loadCaseInCombination.TypeOfLoadCase == TypeOfLoadCase.SAd1)
                            {
                                isEditable = false;
                            }
                        }
                    }
                    // The candidate's own Name is shown and its type is the bound value; disabled
                    // candidates are still added, with IsEnabled false.
                    loadCasesTypeList.Add(new ListItemData { DisplayValue = loadCase.Name, Value = loadCase.TypeOfLoadCase, IsEnabled = isEditable });
                }
            }
        }
    }
}
