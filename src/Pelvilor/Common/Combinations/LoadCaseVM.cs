/*
 * A bindable view of one load case that holds its partial factors (Gamma, ξ) and combination
 * factors (Psi0, Psi1, Psi2, Psi0SkSLS). The UsePsi0SkSLS switch decides which value backs both
 * Psi and Psi0: the ordinary _psi0 field, or Psi0SkSLS. Setters raise change events for the
 * dependent Is…Editable flags, because a NaN factor marks a coefficient as not editable. GetData
 * turns the current state into a LoadCase data object, and GetShallowCopy clones the view model
 * field by field.
 */
using System.Diagnostics;
using CI;
using MyToolkit.Model;
using Pelvilor.DataModel;

namespace Pelvilor.Common.Combinations
{
    [DebuggerDisplay("TypeOfLoadCase{TypeOfLoadCase}: Gamma {Gamma}: ξ {ξ}: Psi0 {Psi0}: Psi1 {Psi1}: Psi2 {Psi2}")]
    public class LoadCaseVM : ObservableObject
    {
        private string _name;
        private float _psi;
        private float _psi0;

        /// <summary>
        /// UsePsi0SkSLS is still false while this constructor runs, so the Psi0 assignment lands in
        /// _psi0 and not in Psi0SkSLS.
        /// </summary>
        public LoadCaseVM(string name, TypeOfLoadCase typeOfLoadCase, float gamma, float ξ, float psi0, float psi1, float psi2, float psi0SkSLS, CombinationStructure combinationStructure)
        {
            this.Gamma = gamma;
            this.ξ = ξ;
            this.Psi0 = psi0;
            this.Psi1 = psi1;
            this.Psi2 = psi2;
            this.TypeOfLoadCase = typeOfLoadCase;
            this.Name = name;
            _psi = psi0;
            Psi0SkSLS = psi0SkSLS;
            this.CombinationStructure = combinationStructure;
        }

        public string Name
        {
            get => this._name;
            set
            {
                if (string.Equals(this._name, value, System.StringComparison.Ordinal)) return;
                this._name = value;
                this.RaisePropertyChanged(nameof(Name));
            }
        }

        /// <summary>
        /// The identification is the localized short-name prefix followed by the index that
        /// IndexOfLoadCase derives from the load-case type.
        /// </summary>
        public string Identification => Resources.Properties.Resources.LoadCaseShortName + this.TypeOfLoadCase.IndexOfLoadCase();

        private bool _usePsi0SkSLS;
        /// <summary>
        /// Flipping the switch changes which stored value Psi and Psi0 return, so those properties
        /// and IsPsi0Editable are re-announced along with the switch itself.
        /// </summary>
        public bool UsePsi0SkSLS //SkSLS ... superkombinace SLS
        {
            get => _usePsi0SkSLS;
            set
            {
                if (_usePsi0SkSLS == value) return;
                _usePsi0SkSLS = value;
                RaisePropertyChanged(nameof(Psi));
                RaisePropertyChanged(nameof(Psi0));
                RaisePropertyChanged(nameof(this.IsPsi0Editable));
                RaisePropertyChanged(nameof(UsePsi0SkSLS));
            }
        }


        private string _description;

        public string Description
        {
            get => this._description;
            set
            {
                if (string.Equals(this._description, value, System.StringComparison.Ordinal)) return;
                this._description = value;
                this.RaisePropertyChanged(nameof(Description));
            }
        }

        private TypeOfLoadCase _typeOfLoadCase;

        public TypeOfLoadCase TypeOfLoadCase
        {
            get => this._typeOfLoadCase;
            set
            {
                if (this._typeOfLoadCase == value) return;
                this._typeOfLoadCase = value;
                // Identification is derived from the type, so it is re-announced together with it.
                this.RaisePropertyChanged(nameof(Identification));
                this.RaisePropertyChanged(nameof(TypeOfLoadCase));
            }
        }

        /// <summary>
        /// With the switch off, both the getter and setter go to Psi0 (_psi0). With it on, they go
        /// to Psi0SkSLS. Example: _psi0 = 0.7, Psi0SkSLS = 0.5 and the switch on; reading gives
        /// 0.5, and writing 0.6 changes only Psi0SkSLS.
        /// </summary>
        public float Psi
        {
            get
            {
                if (!UsePsi0SkSLS)
                    return Psi0;
                return Psi0SkSLS;
            }
            set
            {
                // The comparison uses the currently effective value, so it matches whichever
                // backing value the switch selects.
                if (this.Psi == value) return;
                if (!UsePsi0SkSLS)
                    Psi0 = value;
                else
                {
                    Psi0SkSLS = value;
                }
                this.RaisePropertyChanged(nameof(Psi));
            }
        }

        private CombinationStructure _combinationStructure;
        public CombinationStructure CombinationStructure
        {
            get => this._combinationStructure;
            set
            {
                if (this._combinationStructure == value) return;
                this._combinationStructure = value;
                this.RaisePropertyChanged(nameof(CombinationStructure));
            }
        }


        /// <summary>
        /// While UsePsi0SkSLS is true, Psi0 is an alias for Psi0SkSLS, and _psi0 keeps its old
        /// value until the switch is turned off again.
        /// </summary>
        public float Psi0
        {
            get
            {
                if (!UsePsi0SkSLS)
                    return _psi0;
                return Psi0SkSLS;
            }
            set
            {
                // Compared against the effective value, so writing the SkSLS value while the
                // switch is on is treated as no change.
                if (this.Psi0 == value) return;
                if (!UsePsi0SkSLS)
                {
                    this._psi0 = value;
                    RaisePropertyChanged(nameof(Psi));
                    RaisePropertyChanged(nameof(this.IsPsi0Editable));
                    this.RaisePropertyChanged(nameof(Psi0));
                }
                else
                {
                    // The Psi0SkSLS setter raises Psi, Psi0 and IsPsi0Editable itself, so this
                    // branch raises nothing more.
                    Psi0SkSLS = value;
                }
            }
        }

        private float _psi0SkSLS;

        /// <summary>
        /// Combinational factor Psi0 in the superstructure SLS
        /// </summary>
        public float Psi0SkSLS
        {
            get => this._psi0SkSLS;
            set
            {
                if (this._psi0SkSLS == value) return;
                this._psi0SkSLS = value;
                RaisePropertyChanged(nameof(Psi));
                RaisePropertyChanged(nameof(Psi0));
                RaisePropertyChanged(nameof(IsPsi0Editable));
                this.RaisePropertyChanged(nameof(Psi0SkSLS));
            }
        }

        private float _psi1;

        public float Psi1
        {
            get => this._psi1;
            set
            {
                if (this._psi1 == value) return;
                this._psi1 = value;
                RaisePropertyChanged(nameof(this.IsPsi1Editable));
                this.RaisePropertyChanged(nameof(Psi1));
            }
        }

        private float _psi2;

        public float Psi2
        {
            get => this._psi2;
            set
            {
                if (this._psi2 == value) return;
                this._psi2 = value;
                RaisePropertyChanged(nameof(this.IsPsi2Editable));
                this.RaisePropertyChanged(nameof(Psi2));
            }
        }

        private float _gamma;

        public float Gamma
        {
            get => this._gamma;
            set
            {
                if (this._gamma == value) return;
                this._gamma = value;
                RaisePropertyChanged(nameof(this.IsGammaEditable));
                this.RaisePropertyChanged(nameof(Gamma));
            }
        }

        private float _ξ;

        public float ξ
        {
            get => this._ξ;
            set
            {
                if (this._ξ == value) return;
                this._ξ = value;
                RaisePropertyChanged(nameof(this.IsξEditable));
                this.RaisePropertyChanged(nameof(ξ));
            }
        }

        // povoluje/nepovoluje editaci Psi0 při editací v tabulce stavů
        private bool _isEnableEditPsi0;

        public bool IsEnableEditPsi0
        {
            get => _isEnableEditPsi0;
            set
            {
                if (_isEnableEditPsi0 == value)
                {
                    return;
                }

                _isEnableEditPsi0 = value;
                this.RaisePropertyChanged(nameof(IsEnableEditPsi0));
            }
        }

        /// <summary>
        /// A NaN Gamma means the coefficient does not apply, so the cell is not editable. The same
        /// NaN rule is used by the other Is…Editable flags below.
        /// </summary>
        public bool IsGammaEditable
        {
            get
            {
                if (float.IsNaN(this.Gamma)) return false;
                return true;
            }
        }

        public bool IsξEditable
        {
            get
            {
                if (float.IsNaN(this.ξ)) return false;
                return true;
            }
        }

        /// <summary>
        /// Reads the effective Psi0, so with the switch on this reports on Psi0SkSLS.
        /// </summary>
        public bool IsPsi0Editable
        {
            get
            {
                if (float.IsNaN(Psi0)) return false;
                return true;
            }
        }

        public bool IsPsi1Editable
        {
            get
            {
                if (float.IsNaN(this.Psi1)) return false;
                return true;
            }
        }

        public bool IsPsi2Editable
        {
            get
            {
                if (float.IsNaN(this.Psi2)) return false;
                return true;
            }
        }

        /// <summary>
        /// Psi0 is copied through the property, so when UsePsi0SkSLS is true the LoadCase receives
        /// the Psi0SkSLS value as Psi0 and also as Psi0SkSLS.
        /// </summary>
        internal LoadCase GetData()
        {
            LoadCase loadCase = new LoadCase
            {
                Gamma = this.Gamma,
                ξ = this.ξ,
                Psi0 = this.Psi0,
                Psi1 = this.Psi1,
                Psi2 = this.Psi2,
                TypeOfLoadCase = this.TypeOfLoadCase,
                CombinationStructure = CombinationStructure,
                Name = this.Name,
                Psi0SkSLS = Psi0SkSLS
            };
            return loadCase;
        }

        /// <summary>
        /// MemberwiseClone copies value fields and shares references, so the copy points to the
        /// same Name and Description strings.
        /// </summary>
        internal LoadCaseVM GetShallowCopy()
        {
            return this.MemberwiseClone() as LoadCaseVM;
        }
    }
}
