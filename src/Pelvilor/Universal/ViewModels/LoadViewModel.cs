// ReSharper disable InconsistentNaming

using System;
using System.Collections;
using System.ComponentModel;
using Pelvilor.ClimaLoads.Services;
using Pelvilor.Common;
using Pelvilor.Common.Validation;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Snow;
using Pelvilor.DataModel.Universal;
using Pelvilor.DataModel.Wind;
using Prism.Mvvm;

namespace Pelvilor.Universal.ViewModels
{
    /// <summary>
    /// Holds the load inputs for one module and raises PropertyChanged and LoadChangedEvent on
    /// every effective change. It exposes errors from a Validator through INotifyDataErrorInfo, and
    /// GetLoad packs the values back into a Load.
    /// </summary>
    internal class LoadViewModel : BindableBase, INotifyDataErrorInfo
    {
        #region Fields

        /// <summary>
        /// Created with this instance; its ErrorsChanged feeds HasErrors and the public
        /// ErrorsChanged event.
        /// </summary>
        private readonly Validator _validator;
        private double _DeadLoad;
        private double _ImposedLoad;
        private double _ImposedLoad2;
        private bool _IsSnowLoadAc;
        private double _SnowLoad;
        private double _SnowLoadAc;
        private double _SupplementaryLoad;
        private double _WindPressure;
        private double _WindUplift;
        private double _LiveLoad;
        private double _CladdingWeight;
        private SnowLoad _SnowData;
        private WallCladdingType _CladdingType;
        /// <summary>
        /// Set only by the CountryCode constructor. The Load constructor leaves it at the enum's
        /// default value, and any lazily created SnowData is then defaulted from that value.
        /// </summary>
        private readonly CountryCode countryCode;
        private bool hasErrors;
        private WindLoad _windData;

        #endregion

        #region Construction
        
        /// <summary>
        /// The validator is created and subscribed first so that later error reports reach
        /// OnErrorsChanged. All numeric loads start at 0 and SnowData starts at null.
        /// </summary>
        public LoadViewModel(CountryCode countryCode)
        {
            _validator = new Validator(this);
            _validator.ErrorsChanged += OnErrorsChanged;
            this.countryCode = countryCode;
        }
        /// <summary>
        /// Copies through the setters rather than the fields, so the lazy SnowData logic runs.
        /// Order matters: if load.IsSnowLoadAc is true, that setter creates and flags a default
        /// SnowData from the unset countryCode, and the SnowData assignment further down then
        /// replaces it with load.SnowData. No handler can be attached yet, so the LoadChangedEvent
        /// calls made here reach nobody.
        /// </summary>
        public LoadViewModel(Load load)
        {
            _validator = new Validator(this);
            _validator.ErrorsChanged += OnErrorsChanged;
            DeadLoad = load.DeadLoad;
            SupplementaryLoad = load.SupplementaryLoad;
            ImposedLoad = load.ImposedLoad;
            ImposedLoad2 = load.ImposedLoad2;
            IsSnowLoadAc = load.IsSnowLoadAc;
            SnowLoad = load.SnowLoad;
            SnowLoadAc = load.SnowLoadAc;
            WindUplift = load.WindUplift;
            WindPressure = load.WindPressure;
            SnowData = load.SnowData;
            WindData = load.WindData;
            LiveLoad = load.LiveLoad;
            CladdingType = load.CladdingType;
            CladdingWeight = load.CladdingWeight;
        }
        #endregion

        #region Public properties

        #region INotifyDataErrorInfo members
        
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;
        
        /// <summary>
        /// Raises a change only when the value flips, so further errors that leave the overall
        /// state unchanged send no notification.
        /// </summary>
        public bool HasErrors
        {
            get => hasErrors;
            private set
            {
                if (hasErrors == value)
                    return;

                hasErrors = value;
                OnPropertyChanged(nameof(HasErrors));
            }
        }
        
        public IEnumerable GetErrors(string propertyName)
        {
            return _validator.GetErrors(propertyName);
        }

        /// <summary>
        /// Recomputes HasErrors before forwarding, so an ErrorsChanged handler already sees the
        /// updated HasErrors.
        /// </summary>
        private void OnErrorsChanged(object sender, string propertyName)
        {
            HasErrors = _validator.HasErrors();

            if (ErrorsChanged != null)
            {
                ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
            }
        }

        #endregion
        /// <summary>
        /// Raised after each accepted change of a load value, the flag, the cladding type or
        /// SnowData; WindData changes do not raise it.
        /// </summary>
        public event Action LoadChangedEvent;

        #region DeadLoad
        /// <summary>
        /// This setter and the numeric setters below follow the same pattern: return early on an
        /// equal value, otherwise store it, notify this property, then notify bindings and
        /// LoadChangedEvent through InvokeLoadChangedEvent.
        /// </summary>
        [ValidateMin(0)]
        
        public double DeadLoad
        {
            get { return _DeadLoad; }
            set
            {
                if (_DeadLoad == value) return;
                _DeadLoad = value;
                RaisePropertyChanged("DeadLoad");
                InvokeLoadChangedEvent();
            }
        }
        #endregion
    
        #region ImposedLoad
        [ValidateMin(0)]
        public double ImposedLoad
        {
            get { return _ImposedLoad; }
            set
            {
                if (_ImposedLoad == value) return;
                _ImposedLoad = value;
                RaisePropertyChanged("ImposedLoad");
                InvokeLoadChangedEvent();
            }
        }
        #endregion

        #region ImposedLoad2
        [ValidateMin(0)]
        public double ImposedLoad2
        {
            get { return _ImposedLoad2; }
            set
            {
                if (_ImposedLoad2 == value) return;
                _ImposedLoad2 = value;
                RaisePropertyChanged("ImposedLoad2");
                InvokeLoadChangedEvent();
            }
        }
        #endregion

        #region CladdingWeight
        [ValidateMin(0)]
        public double CladdingWeight
        {
            get { return _CladdingWeight; }
            set
            {
                if (_CladdingWeight == value) return;
                _CladdingWeight = value;
                RaisePropertyChanged("CladdingWeight");
                InvokeLoadChangedEvent();
            }
        }
        #endregion

        #region LiveLoad
        [ValidateMin(0)]
        public double LiveLoad
        {
            get { return _LiveLoad; }
            set
            {
                if (_LiveLoad == value) return;
                _LiveLoad = value;
                RaisePropertyChanged("LiveLoad");
                InvokeLoadChangedEvent();
            }
        }
        #endregion

        #region IsSnowLoadAc
        /// <summary>
        /// Mirrors the flag into SnowData.IsSnowLoadAcc1, first creating a country-defaulted
        /// SnowData when none exists. In that case LoadChangedEvent fires twice: once from the
        /// SnowData setter and once at the end of this setter.
        /// </summary>
        public bool IsSnowLoadAc
        {
            get { return _IsSnowLoadAc; }
            set
            {
                if (_IsSnowLoadAc == value) return;
                _IsSnowLoadAc = value;
                OnPropertyChanged(nameof(IsSnowLoadAc));
                
                if(SnowData == null)
                {
                    SnowRegionProvider snowRegionProvider = new SnowRegionProvider(countryCode);
                    SnowData = new SnowLoad();
                    snowRegionProvider.SetDefault(SnowData);
                }
                SnowData.IsSnowLoadAcc1 = _IsSnowLoadAc;
                
                InvokeLoadChangedEvent();
            }
        }
        #endregion

        #region SnowLoad
        [ValidateMin(0)]
        public double SnowLoad
        {
            get { return _SnowLoad; }
            set
            {
                if (_SnowLoad == value) return;
                _SnowLoad = value;
                // Only makes sure a SnowData object exists; the new snow load value is not written
                // into SnowData.
                if(SnowData == null)
                {
                    SnowRegionProvider snowRegionProvider = new SnowRegionProvider(countryCode);
                    SnowData = new SnowLoad();
                    snowRegionProvider.SetDefault(SnowData);
                }
                RaisePropertyChanged("SnowLoad");
                InvokeLoadChangedEvent();
            }
        }
        #endregion

        #region SnowLoadAc
        [ValidateMin(0)]
        public double SnowLoadAc
        {
            get { return _SnowLoadAc; }
            set
            {
                if (_SnowLoadAc == value) return;
                _SnowLoadAc = value;
                OnPropertyChanged(nameof(SnowLoadAc));
                InvokeLoadChangedEvent();
            }
        }
        #endregion

        #region SupplementaryLoad
        [ValidateMin(0)]
        public double SupplementaryLoad
        {
            get { return _SupplementaryLoad; }
            set
            {
                if (_SupplementaryLoad == value) return;
                _SupplementaryLoad = value;
                RaisePropertyChanged("SupplementaryLoad");
                InvokeLoadChangedEvent();
            }
        }
        #endregion

        #region WindPressure
        [ValidateMin(0)]
        public double WindPressure
        {
            get { return _WindPressure; }
            set
            {
                if (_WindPressure == value) return;
                _WindPressure = value;
                RaisePropertyChanged("WindPressure");
                InvokeLoadChangedEvent();
            }
        }
        #endregion

        #region SnowData
        /// <summary>
        /// Equals decides sameness, so assigning an object that compares equal raises nothing.
        /// </summary>
        public SnowLoad SnowData
        {
            get { return _SnowData; }
            set
            {
                if (Equals(_SnowData, value)) return;
                _SnowData = value;
                OnPropertyChanged(nameof(SnowData));
                InvokeLoadChangedEvent();
            }
        }
        #endregion

        #region WindUplift
        [ValidateMin(0)]
        public double WindUplift
        {
            get { return _WindUplift; }
            set
            {
                if (_WindUplift == value) return;
                _WindUplift = value;
                RaisePropertyChanged("WindUplift");
                InvokeLoadChangedEvent();
            }
        }
        #endregion

        #region CladdingType
        public WallCladdingType CladdingType
        {
            get { return _CladdingType; }
            set
            {
                if (_CladdingType == value) return;
                _CladdingType = value;
                RaisePropertyChanged("CladdingType");
                InvokeLoadChangedEvent();
            }
        }
        #endregion CladdingType

        #region WindData

        /// <summary>
        /// Internal setter with no InvokeLoadChangedEvent: a change updates bindings for WindData
        /// only and does not reach LoadChangedEvent subscribers.
        /// </summary>
        public WindLoad WindData
        {
            get { return _windData; }
            internal set
            {
                if (Equals(_windData, value)) return;
                _windData = value;
                OnPropertyChanged(nameof(WindData));
            }
        }
        #endregion WindData

        #endregion

        #region Methods

        /// <summary>
        /// Builds a fresh Load from the current values; SnowData is passed as the same object
        /// reference, so later edits to it affect both.
        /// </summary>
        public Load GetLoad()
        {
            return new Load
            {
                DeadLoad = DeadLoad,
                SupplementaryLoad = SupplementaryLoad,
                ImposedLoad = ImposedLoad,
                ImposedLoad2 = ImposedLoad2,
                LiveLoad = LiveLoad,
                SnowLoad = SnowLoad,
                IsSnowLoadAc = IsSnowLoadAc,
                SnowLoadAc = SnowLoadAc,
                WindPressure = WindPressure,
                WindUplift = WindUplift,
                WindData = WindData,
                SnowData = SnowData,
                CladdingType = CladdingType,
                CladdingWeight = CladdingWeight
            };
        }

        /// <summary>
        /// Sends the general change notification before LoadChangedEvent, so bindings are refreshed
        /// before subscribers run; the event is skipped when no handler is attached.
        /// </summary>
        private void InvokeLoadChangedEvent()
        {
            RaisePropertyChanged("");
            LoadChangedEvent?.Invoke();
        }

        /// <summary>
        /// Norway gets 400, Portugal 250, Ireland 300, and any other country 750.
        /// </summary>
        static private double GetImposedLoad(CountryCode countryCode)
        {
            switch (countryCode)
            {
                case CountryCode.NO:
                    return 400d;
                case CountryCode.PT:
                    return 250d;
                case CountryCode.IE:
                    return 300d;
                default:
                    return 750;
            }
        }
        
        /// <summary>
        /// Ireland gets 300 and every other country 600.
        /// </summary>
        static private double GetSnowLoad(CountryCode countryCode)
        {
            return countryCode == CountryCode.IE ? 300 : 600;
        }

        #endregion

        /// <summary>
        /// Writes the defaults into the given load and not into this view model. Dead,
        /// supplementary and cladding values are set only for the Roof, Wall and Floor systems; any
        /// other system leaves them as they were.
        /// </summary>
        internal void SetDefault(Load load, CountryCode countryCode, UniversalDataSystem universalDataSystem)
        {
            switch (universalDataSystem)
            {
                case UniversalDataSystem.Roof:
                    load.DeadLoad = 200;
                    load.SupplementaryLoad= 100;
                    load.CladdingWeight = 0;
                    break;
                case UniversalDataSystem.Wall:
                    load.DeadLoad = 0;
                    load.SupplementaryLoad = 0;
                    load.CladdingWeight = 150;
                    break;
                case UniversalDataSystem.Floor:
                    load.DeadLoad = 350;
                    load.SupplementaryLoad = 150;
                    load.CladdingWeight = 0;
                    break;
            }
            // From here on, every system gets the same country-driven values. For example, Ireland
            // with Floor ends with dead 350, supplementary 150, cladding 0, imposed 300, second
            // imposed 0 and snow 300.
            load.ImposedLoad = GetImposedLoad(countryCode);
            load.ImposedLoad2 = 0;

            load.SnowLoad = GetSnowLoad(countryCode);
            
            load.WindUplift = 600;
            load.WindPressure = 200;
            load.LiveLoad = 5000.0;

            // A fresh SnowLoad always replaces load.SnowData. The provider fills its defaults
            // except for Portugal, Ireland and Switzerland, where the new object keeps its
            // constructed values.
            SnowRegionProvider snowRegionProvider = new SnowRegionProvider(countryCode);
            load.SnowData = new SnowLoad();

            load.CladdingType = WallCladdingType.SheetingSeleced;
            if (countryCode != CountryCode.PT && countryCode != CountryCode.IE && countryCode != CountryCode.CH)
            {
                snowRegionProvider.SetDefault(load.SnowData);
            }

            // Sweden turns on IsSnowLoadAc in the load and IsSnowLoadAcc1 in its SnowData, written
            // directly rather than through this view model's setter.
            if (countryCode == CountryCode.SE)
            {
                load.IsSnowLoadAc = true;
                load.SnowData.IsSnowLoadAcc1 = true;
            }
        }
    }
}
