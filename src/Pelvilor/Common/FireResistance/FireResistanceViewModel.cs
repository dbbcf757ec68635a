/*
 * View model for the fire-resistance dialog. OnOpen loads a FireResistanceArgs, the bound
 * properties are edited, and GetResult returns a new FireResistanceData holding the edited values.
 * Each setter ignores unchanged values and also raises change notifications for the derived
 * properties that depend on it: warning visibility, enabled states and opacity. Validation errors
 * from the Validator are passed on through INotifyDataErrorInfo. GetDefault gives a starting
 * FireResistanceData whose method depends on the country.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Pelvilor.Common.Validation;
using Pelvilor.DataModel;
using Pelvilor.Resources.Properties;
using Prism.Mvvm;

namespace Pelvilor.Common.FireResistance
{
    public class FireResistanceViewModel : BindableBase, IDialogWindowViewModel, INotifyDataErrorInfo
    {
        /// <summary>
        /// The validator is built around this instance, and its ErrorsChanged drives HasErrors and
        /// the public ErrorsChanged event.
        /// </summary>
        private readonly Validator _validator;
        private bool m_hasErrors;
        private FireResistanceType fireResistanceType;
        private FireResistanceMethod fireResistanceMethod;
        private bool isNormalForce;
        private double m_normalForce;
        private bool isCriticalTemperatureEnabled;
        private CountryCode m_CountryCode;
        private bool m_canInputNormalForce;
        private StabilityRestriction purlinStability;

        public FireResistanceViewModel()
        {
            _validator = new Validator(this);
            _validator.ErrorsChanged += OnErrorsChanged;
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public string Title => Resources.Properties.Resources.FireResistance;

        /// <summary>
        /// Gets a value that indicates whether the entity has validation errors.
        /// </summary>
        public bool HasErrors
        {
            get => m_hasErrors;
            // Only OnErrorsChanged sets this, from the validator's state.
            private set
            {
                if (m_hasErrors == value)
                {
                    return;
                }

                m_hasErrors = value;
                OnPropertyChanged(nameof(HasErrors));
            }
        }

        public FireResistanceType FireResistanceType
        {
            get => fireResistanceType;
            set
            {
                if (fireResistanceType == value)
                {
                    return;
                }

                // Changing the rating also changes warning visibility, whether the method and
                // normal force can be used, and the opacity, so all of these are notified.
                fireResistanceType = value;

                OnPropertyChanged(nameof(IsWarningVisible));
                OnPropertyChanged(nameof(IsEnabledFireMethod));
                OnPropertyChanged(nameof(FireResistanceOpacity));
                OnPropertyChanged(nameof(IsEnabledNormalForce));
                OnPropertyChanged(nameof(FireResistanceType));
            }
        }

        public FireResistanceMethod FireResistanceMethod
        {
            get => fireResistanceMethod;
            set
            {
                if (fireResistanceMethod == value)
                {
                    return;
                }

                fireResistanceMethod = value;

                OnPropertyChanged(nameof(IsWarningVisible));
                OnPropertyChanged(nameof(IsEnabledNormalForce));
                OnPropertyChanged(nameof(FireResistanceMethod));
            }
        }

        public bool IsNormalForce
        {
            get => isNormalForce;
            set
            {
                if (isNormalForce == value)
                {
                    return;
                }

                isNormalForce = value;
                OnPropertyChanged(nameof(IsNormalForce));
            }
        }

        public double NormalForce
        {
            get => m_normalForce;
            set
            {
                if (m_normalForce == value)
                {
                    return;
                }

                m_normalForce = value;
                OnPropertyChanged(nameof(NormalForce));
            }
        }

        public bool IsCriticalTemperatureEnabled
        {
            get => isCriticalTemperatureEnabled;
            set
            {
                if (isCriticalTemperatureEnabled == value)
                {
                    return;
                }

                isCriticalTemperatureEnabled = value;
                OnPropertyChanged(nameof(IsCriticalTemperatureEnabled));
            }
        }

        /// <summary>
        /// Private, so it can only be set from OnOpen. A change re-evaluates the warning.
        /// </summary>
        private CountryCode CountryCode
        {
            get => m_CountryCode;
            set
            {
                if (m_CountryCode == value)
                {
                    return;
                }

                m_CountryCode = value;
                OnPropertyChanged(nameof(IsWarningVisible));
                OnPropertyChanged(nameof(CountryCode));
            }
        }

        public bool CanInputNormalForce
        {
            get => m_canInputNormalForce;
            private set
            {
                if (m_canInputNormalForce == value)
                {
                    return;
                }

                // IsEnabledNormalForce depends on this flag, so it is notified as well.
                m_canInputNormalForce = value;
                OnPropertyChanged(nameof(IsEnabledNormalForce));
                OnPropertyChanged(nameof(CanInputNormalForce));
            }
        }

        /// <summary>
        /// Visible only for Cz or Sk with a rating chosen and critical temperature selected. This
        /// matches the starred method note in the report.
        /// </summary>
        public Visibility IsWarningVisible
        {
            get
            {
                if ((CountryCode == CountryCode.Cz || CountryCode == CountryCode.Sk))
                {
                    if ((FireResistanceType != FireResistanceType.None) && FireResistanceMethod == FireResistanceMethod.CriticalTemperature)
                    {
                        return Visibility.Visible;
                    }
                }

                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Cz, Sk and IND start with resistance domain and all other countries with critical
        /// temperature. The rating always starts as None.
        /// </summary>
        public static FireResistanceData GetDefault(CountryCode countryCode)
        {
            var method = FireResistanceMethod.CriticalTemperature;
            if ((countryCode == CountryCode.Cz || countryCode == CountryCode.Sk || countryCode == CountryCode.IND))
            {
                method = FireResistanceMethod.ResistanceDomain;
            }

            var result = new FireResistanceData
            {
                FireResistanceMethod = method,
                FireResistanceType = FireResistanceType.None,
            };

            return result;
        }

        public bool IsEnabledFireMethod
        {
            get
            {
                if (FireResistanceType == FireResistanceType.None)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Controls are dimmed to 0.4 while no rating is chosen.
        /// </summary>
        public double FireResistanceOpacity
        {
            get
            {
                if (FireResistanceType == FireResistanceType.None)
                {
                    return 0.4;
                }
                else
                {
                    return 1;
                }
            }
        }

        public bool IsEnabledNormalForce
        {
            get
            {
                // Normal force is editable for resistance domain when the caller allows it; the
                // "talvedex" argument enables it for any method once a rating is chosen.
                if (FireResistanceType != FireResistanceType.None && (FireResistanceMethod == FireResistanceMethod.ResistanceDomain && this.CanInputNormalForce))
                {
                    return true;
                }

                if (FireResistanceType != FireResistanceType.None && CommandLineArgs.Contains("talvedex"))
                {
                    return true;
                }

                return false;
            }
        }

        public IEnumerable GetErrors(string propertyName)
        {
            return _validator.GetErrors(propertyName);
        }

        /// <summary>
        /// Only the rating, method and normal-force values are returned. Purlin stability and
        /// country code are input-only.
        /// </summary>
        public object GetResult()
        {
            var result = new FireResistanceData
            {
                FireResistanceType = FireResistanceType,
                FireResistanceMethod = FireResistanceMethod,
                IsNormalForce = IsNormalForce,
                NormalForce = NormalForce
            };

            return result;
        }

        public StabilityRestriction PurlinStability
        {
            get => purlinStability;
            set
            {
                if (purlinStability == value)
                {
                    return;
                }

                purlinStability = value;
                OnPropertyChanged(nameof(PurlinStability));
            }
        }

        /// <summary>
        /// The data must be a FireResistanceArgs with non-null Data, because the cast and the
        /// member reads are not guarded. CountryCode and CanInputNormalForce are set after the
        /// rating and method, and their setters re-raise the notifications that depend on them.
        /// </summary>
        public void OnOpen(object data)
        {
            var args = (FireResistanceArgs)data;

            this.FireResistanceType = args.Data.FireResistanceType;
            this.FireResistanceMethod = args.Data.FireResistanceMethod;
            this.IsNormalForce = args.Data.IsNormalForce;
            this.NormalForce = args.Data.NormalForce;

            this.PurlinStability = args.PurlinStability;
            this.CountryCode = args.CountryCode;
            this.CanInputNormalForce = args.CanInputNormalForce;

            // Critical temperature is offered only with no purlin stability restriction, unless
            // the "talvedex" argument forces it on.
            this.IsCriticalTemperatureEnabled = this.PurlinStability == StabilityRestriction.None;

            if (CommandLineArgs.Contains("talvedex"))
            {
                this.IsCriticalTemperatureEnabled = true;
            }

            // This must run after the enabled flag is final. A loaded critical-temperature method
            // that is no longer offered is switched to resistance domain.
            if (!this.IsCriticalTemperatureEnabled && this.FireResistanceMethod == FireResistanceMethod.CriticalTemperature)
            {
                this.FireResistanceMethod = FireResistanceMethod.ResistanceDomain;
            }
        }

        /// <summary>
        /// HasErrors is updated before ErrorsChanged is raised, so handlers read the new state.
        /// </summary>
        private void OnErrorsChanged(object sender, string propertyName)
        {
            this.HasErrors = _validator.HasErrors();
            this.ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
        }
    }
}
