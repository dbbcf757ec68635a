/*
 * Holds two deflection limits, notifies listeners when either is set, and computes their defaults
 * per country and system. One constructor restores the limits from an Other without any callbacks;
 * the other fills them with the defaults through the setters. GetOther copies both limits back
 * out.
 */
using System;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Universal;

namespace Pelvilor.Universal.ViewModels
{
    internal class OtherViewModel
    {
        private CountryCode countryCode;
        /// <summary>
        /// Public delegate fields, not events: the first receives the old and the new limit, the
        /// second only the new one.
        /// </summary>
        public Action<double, double> DeflectionLimitChanged;
        public Action<double> DeflectionLimitChanged2;
        /// <summary>
        /// Writes the backing properties directly, so neither delegate nor OtherChangedEvent fires
        /// while restoring.
        /// </summary>
        public OtherViewModel(Other other)
        {
            _DeflectionLimit = other.DeflectionLimit;
            _DeflectionLimit2 = other.DeflectionLimit2;
        }

        /// <summary>
        /// Goes through the setters, but no delegate or handler can be attached yet, so only the
        /// values are stored.
        /// </summary>
        public OtherViewModel(CountryCode countryCode, UniversalDataSystem universalDataSystem = UniversalDataSystem.Roof)
        {
            this.countryCode = countryCode;
            DeflectionLimit = DefaultDeflectionLimit(countryCode, universalDataSystem);
            DeflectionLimit2 = DefaultDeflectionLimit2(countryCode, universalDataSystem);
        }
        
        public event Action OtherChangedEvent;
        
        public double DeflectionLimit
        {
            get => _DeflectionLimit;
            // There is no equality check, so assigning the current value still calls the delegate
            // and raises OtherChangedEvent.
            set
            {
                // remember to call before setting _DeflectionLimit
                if (DeflectionLimitChanged != null)
                {
                    DeflectionLimitChanged(_DeflectionLimit, value);
                }
                
                _DeflectionLimit = value;
                InvokeChangedEvent();
            }
        }
        
        public double DeflectionLimit2
        {
            get => _DeflectionLimit2;
            set
            {
                // remember to call before setting _DeflectionLimit2
                if (DeflectionLimitChanged2 != null)
                {
                    DeflectionLimitChanged2(value);
                }
                
                _DeflectionLimit2 = value;
                InvokeChangedEvent();
            }
        }

        private double _DeflectionLimit { get; set; }


        private double _DeflectionLimit2 { get; set; }
        
        /// <summary>
        /// For Portugal, Floor gets 350 and every other system gets 250. Ireland always gets
        /// 150. Elsewhere, Floor and Wall get 250 and Roof gets 200.
        /// </summary>
        public static double DefaultDeflectionLimit(CountryCode countryCode, UniversalDataSystem universalDataSystem)
        {
            if (countryCode == CountryCode.PT)
            {
                switch (universalDataSystem)
                {
                    case UniversalDataSystem.Roof:
                        return 250d;

                    case UniversalDataSystem.Wall:
                        return 250d;

                    case UniversalDataSystem.Floor:
                        return 350d;

                    default:
                        return 250d;
                }

            }
            
            if (countryCode == CountryCode.IE)
            {
                return 150;
            }

            if (universalDataSystem == UniversalDataSystem.Floor ||
                universalDataSystem == UniversalDataSystem.Wall)
            {
                return 250;
            }

            return 200;
        }
        
        /// <summary>
        /// Uses the same Portugal table as DefaultDeflectionLimit, returns 180 for Ireland, and
        /// otherwise falls back to DefaultDeflectionLimit. For example, Ireland with Roof gives 150
        /// and 180, and a country other than Portugal or Ireland with Wall gives 250 for both.
        /// </summary>
        public static double DefaultDeflectionLimit2(CountryCode countryCode, UniversalDataSystem universalDataSystem)
        {
            if (countryCode == CountryCode.PT)
            {
                switch (universalDataSystem)
                {
                    case UniversalDataSystem.Roof:
                        return 250d;

                    case UniversalDataSystem.Wall:
                        return 250d;

                    case UniversalDataSystem.Floor:
                        return 350d;

                    default:
                        return 250d;
                }

            }
            if (countryCode == CountryCode.IE)
            {
                return 180;
            }
            return DefaultDeflectionLimit(countryCode, universalDataSystem);
        }

        #region Methods

        /// <summary>
        /// Builds a new Other from the current values; nothing is raised.
        /// </summary>
        public Other GetOther()
        {
            return new Other
            {
                DeflectionLimit=DeflectionLimit,
                DeflectionLimit2=DeflectionLimit2
            };
        }

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        internal void InvokeChangedEvent()
        {
            if (OtherChangedEvent != null)
            {
                OtherChangedEvent();
            }
        }

        #endregion
    }
}
