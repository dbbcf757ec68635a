/*
 * View-model for one load entry. It holds an index, a bay index, a distance to the previous entry,
 * two general values and seven separately named P-values. Each is exposed as a property that
 * notifies bindings through the MyToolkit ObservableObject base. Every setter compares against the
 * stored value and raises PropertyChanged only on a real change, so reassigning the same number
 * causes no update. Nothing here ties the values together; any relation between them is kept by
 * the code that fills them.
 */
using MyToolkit.Model;

namespace Pelvilor.Common.LoadForces
{
    public class LoadForceViewModelBase : ObservableObject
    {
        /// <summary>
        /// Leaves every field at 0.
        /// </summary>
        public LoadForceViewModelBase()
        {
        }

        /// <summary>
        /// Sets only Index, Value and Value2, so DistanceToPrevious, BayIndex and the P-values stay
        /// 0. Each assignment raises PropertyChanged only if the new value differs from 0.
        /// </summary>
        public LoadForceViewModelBase(int index, double Value, double Value2)
        {
            this.Index = index;

            // The parameters shadow the properties, so the this. prefix is what routes each value
            // to its property; without it the parameter would be assigned to itself.
            this.Value = Value;
            this.Value2 = Value2;
        }

        public int Index
        {
            get => _index;
            set
            {
                // Plain equality test: setting 3 when Index is already 3 does nothing.
                if (_index != value)
                {
                    _index = value;
                    RaisePropertyChanged(() => Index);
                }
            }
        }

        public double DistanceToPrevious
        {
            get => _distanceToPrevious;
            set
            {
                if (_distanceToPrevious != value)
                {
                    _distanceToPrevious = value;
                    RaisePropertyChanged(() => DistanceToPrevious);
                }
            }
        }

        public double Value
        {
            get => _value;
            set
            {
                // For doubles, NaN != NaN is true, so assigning NaN raises PropertyChanged every
                // time, even when the value is already NaN. In contrast, 0.0 and -0.0 compare
                // equal and raise nothing.
                if (_value != value)
                {
                    _value = value;
                    // The lambda supplies the property name to the notification, so a rename of
                    // the property carries through to the name that is raised.
                    RaisePropertyChanged(() => Value);
                }
            }
        }

        public double Value2
        {
            get => _value2;
            set
            {
                if (_value2 != value)
                {
                    _value2 = value;
                    RaisePropertyChanged(() => Value2);
                }
            }
        }

        public double ValuePDL
        {
            get => _valuePDL;
            set
            {
                if (_valuePDL != value)
                {
                    _valuePDL = value;
                    RaisePropertyChanged(() => ValuePDL);
                }
            }
        }

        public double ValuePAL
        {
            get => _valuePAL;
            set
            {
                if (_valuePAL != value)
                {
                    _valuePAL = value;
                    RaisePropertyChanged(() => ValuePAL);
                }
            }
        }

        public double ValuePIL
        {
            get => _valuePIL;
            set
            {
                if (_valuePIL != value)
                {
                    _valuePIL = value;
                    RaisePropertyChanged(() => ValuePIL);
                }
            }
        }

        public double ValuePSN
        {
            get => _valuePSN;
            set
            {
                if (_valuePSN != value)
                {
                    _valuePSN = value;
                    RaisePropertyChanged(() => ValuePSN);
                }
            }
        }

        public double ValuePWP
        {
            get => _valuePWP;
            set
            {
                if (_valuePWP != value)
                {
                    _valuePWP = value;
                    RaisePropertyChanged(() => ValuePWP);
                }
            }
        }

        public double ValuePWU
        {
            get => _valuePWU;
            set
            {
                if (_valuePWU != value)
                {
                    _valuePWU = value;
                    RaisePropertyChanged(() => ValuePWU);
                }
            }
        }

        public double ValuePLL
        {
            get => _valuePLL;
            set
            {
                if (_valuePLL != value)
                {
                    _valuePLL = value;
                    RaisePropertyChanged(() => ValuePLL);
                }
            }
        }

        public int BayIndex
        {
            get => _bayIndex;
            set
            {
                if (_bayIndex != value)
                {
                    _bayIndex = value;
                    RaisePropertyChanged(() => BayIndex);
                }
            }
        }

        /// <summary>
        /// Backing fields; each is written only by its own property setter in this class.
        /// </summary>
        private double _distanceToPrevious;
        private double _value;
        private double _value2;
        private double _valuePDL;
        private double _valuePAL;
        private double _valuePIL;
        private double _valuePSN;
        private double _valuePWP;
        private double _valuePWU;
        private double _valuePLL;
        private int _index;
        private int _bayIndex;
    }
}
