/*
 * Holds the combinations, the selected combination, the load cases and the formula-visibility
 * flags for the combination builder. Property setters raise change notifications only when the
 * value or reference actually changes. GetCombinations and GetLoadCases turn the view-model
 * collections into data objects (CombinationsData and a list of LoadCase). Both collections must
 * be assigned before these methods are called.
 */
using MyToolkit.Model;
using Pelvilor.DataModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CombinationStructure = Pelvilor.DataModel.CombinationStructure;
using Pelvilor.Resources;
using Pelvilor.Resources.Properties;
using System.Windows.Documents;
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.Common.Combinations
{
    /// <summary>
    /// Pro Combi buildera
    /// </summary>
    public class TypeCombinationsViewModel : ObservableObject
    {
        /// <summary>
        /// This is assigned only by the constructor that takes a CombinationViewModel.
        /// </summary>
        private CombinationViewModel combinationsViewModel;

        public TypeCombinationsViewModel(CombinationViewModel combinationsViewModel)
        {
            this.combinationsViewModel = combinationsViewModel;
        }
        private ObservableCollection<CombinationsVM> _combinations;

        public ObservableCollection<CombinationsVM> Combinations
        {
            get => this._combinations;
            set
            {
                // Equals compares references here, so assigning a different collection with the
                // same items still raises the event.
                if (Equals(this._combinations, value)) return;
                this._combinations = value;
                this.RaisePropertyChanged(nameof(Combinations));
            }
        }

        private CombinationsVM _combination;

        public CombinationsVM Combination
        {
            get => this._combination;
            set
            {
                if (Equals(this._combination, value)) return;
                this._combination = value;
                this.RaisePropertyChanged(nameof(this.Combination));
            }
        }

        private List<LoadCaseVM> _loadCases;

        public List<LoadCaseVM> LoadCases
        {
            get => this._loadCases;
            set
            {
                if (Equals(this._loadCases, value)) return;
                this._loadCases = value;
                this.RaisePropertyChanged(nameof(LoadCases));
            }
        }

        /// <summary>
        /// This overload ignores its index and leaves every field at its default, including the
        /// CombinationViewModel reference.
        /// </summary>
        public TypeCombinationsViewModel(int index)
        {
        }

        private bool _isVisibleCombinationsFormula;
        public bool IsVisibleCombinationsFormula
        {
            get => this._isVisibleCombinationsFormula;
            set
            {
                if (this._isVisibleCombinationsFormula == value) return;
                this._isVisibleCombinationsFormula = value;
                this.RaisePropertyChanged(nameof(this.IsVisibleCombinationsFormula));
            }
        }

        private bool _isVisibleCombinationsFormula1;
        public bool IsVisibleCombinationsFormula1
        {
            get => this._isVisibleCombinationsFormula1;
            set
            {
                if (this._isVisibleCombinationsFormula1 == value) return;
                this._isVisibleCombinationsFormula1 = value;
                this.RaisePropertyChanged(nameof(this.IsVisibleCombinationsFormula1));
            }
        }
        
        private bool _isVisibleCombinationsFormula2;
        public bool IsVisibleCombinationsFormula2
        {
            get => this._isVisibleCombinationsFormula2;
            set
            {
                if (this._isVisibleCombinationsFormula2 == value) return;
                this._isVisibleCombinationsFormula2 = value;
                this.RaisePropertyChanged(nameof(this.IsVisibleCombinationsFormula2));
            }
        }

        private CombinationsFormula _combinationsFormula;
        public CombinationsFormula CombinationsFormula
        {
            get => this._combinationsFormula;
            // Only code in this assembly can change the formula, and GetCombinations copies it
            // into the exported data.
            internal set
            {
                if (this._combinationsFormula == value) return;
                this._combinationsFormula = value;
                this.RaisePropertyChanged(nameof(this.CombinationsFormula));
            }
        }

        /// <summary>
        /// The resulting data keeps the order of Combinations. When userCombinations is false, each
        /// combination's UserLoadCases is set to null so that user-defined load cases are left out.
        /// </summary>
        internal CombinationsData GetCombinations(bool userCombinations)
        {
            CombinationsData combinationsData = new CombinationsData();
            foreach (var combinationsVm in Combinations)
            {
                var comb = combinationsVm.GetData();
                if (userCombinations == false)
                {
                    comb.UserLoadCases = null;
                }
                combinationsData.Combinations.Add(comb);
            }
            combinationsData.CombinationsFormula = this.CombinationsFormula;
            return combinationsData;
        }
        /// <summary>
        /// Each LoadCaseVM is converted by its GetData, so Psi0 in the result follows each case's
        /// UsePsi0SkSLS switch.
        /// </summary>
        internal List<LoadCase> GetLoadCases()
        {
            List<LoadCase> loadCases = new List<LoadCase>();
            foreach (var loadCaseVM in this.LoadCases)
            {
                LoadCase item = loadCaseVM.GetData();
                loadCases.Add(item);
            }
            return loadCases;
        }
    }

    
}
