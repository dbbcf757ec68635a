using System;
using System.Collections.Generic;
using CI;
using Pelvilor.DataModel;
using CountryCode = Pelvilor.DataModel.CountryCode;
using Pelvilor.DataModel.Universal;

namespace Pelvilor.Common.Universal
{
    /// <summary>
    /// View model for a point force
    /// </summary>
    public class PointForceViewModel : LoadForces.LoadForceViewModelBase
    {
        private bool localEffect;

        /// <summary>
        /// Constructor used in a designer
        /// </summary>
        public PointForceViewModel()
        {
            // not initialized items
            DistanceToPrevious = 0.3;
            LocalEffect = true;
            IsInitialized = false;
        }

        /// <summary>
        /// Create a view model for an item. The item is a specifiend by its type and index.
        /// </summary>
        /// <param name="index">Index of this item.</param>
        /// <param name="source">Source of data or null when no data found</param>
        /// <param name="countryCode">Country code code to decide how to show and convert weights</param>
        public PointForceViewModel(int index, PointForce source, CountryCode countryCode)
        {
            // When source is not null, Index is overwritten by source.Index further down, so the
            // index argument only applies to new items.
            Index = index;
            // init from data                 
            if (source is null)
            {
                // default value - new item
                DistanceToPrevious = 0.2;
                IsInitialized = false;
            }
            else
            {
                // from existing
                DistanceToPrevious = source.DistanceToPrevious;
                LocalEffect = source.LocalEffect;

                // case 01 values
                switch (source.TypeOfLoadCase01)
                {
                    case TypeOfUILoadCase.VL:
                        ValuePDL = source.Value;
                        break;
                    case TypeOfUILoadCase.VT:
                        ValuePAL = source.Value;
                        break;
                    case TypeOfUILoadCase.WH:
                        ValuePWP = source.Value;
                        break;
                }

                // case 02 values
                switch (source.TypeOfLoadCase02)
                {
                    case TypeOfUILoadCase.QD:
                        ValuePIL = source.Value2;
                        break;
                    case TypeOfUILoadCase.QS:
                        ValuePSN = source.Value2;
                        break;
                    // WH appears in both switches, so a case 02 WH value replaces a case 01 WH
                    // value.
                    case TypeOfUILoadCase.WH:
                        ValuePWP = source.Value2;
                        break;
                    case TypeOfUILoadCase.WP:
                        ValuePWU = source.Value2;
                        break;
                    case TypeOfUILoadCase.FE:
                        ValuePLL = source.Value2;
                        break;
                }

                Index = source.Index;
                IsInitialized = true;
            }

            CountryCode = countryCode;
        }

        /// <summary>
        /// Specifies if the member load force is local or global
        /// </summary>
        public bool LocalEffect { get=>localEffect; set
            {
                if (localEffect != value)
                {  
                    localEffect = value;
                    RaisePropertyChanged(nameof(LocalEffect));
                }
            }
        }

        private CountryCode countryCode;
        /// <summary>
        /// Country code of the record
        /// </summary>
        public CountryCode CountryCode
        {
            get => countryCode;
            internal set
            {
                if (countryCode != value)
                {
                    countryCode = value;
                    RaisePropertyChanged(nameof(CountryCode));
                }
            }
        }
                
        private bool isInitialized;
        /// <summary>
        /// State if item is initialized (=has data from EditData). If not, this item is considered a new one.
        /// </summary>
        public bool IsInitialized
        {
            get => isInitialized;
            internal set
            {
                if (isInitialized != value)
                {
                    isInitialized = value;
                    RaisePropertyChanged(nameof(IsInitialized));
                }
            }
        }

       

        /// <summary>
        /// Convert this view model to a collection of <see cref="PointForce"/>
        /// </summary>
        /// <returns>
        /// Returns a list of <see cref="PointForce"/>, empty when all values are zero
        /// </returns>
        public IList<PointForce> ToPointForce()
        {
            IList<PointForce> ret = new List<PointForce>();
            // Only the first emitted record carries the spacing; the rest get 0, so they stack at
            // the same position. For example, with distance 1.5 and both PDL and PIL set, the
            // result is [1.5, 0].
            double distanceToPrevious = DistanceToPrevious;

            // generate entities for non zero values

            if (!ValuePDL.IsZero(1e-9))
            {
                ret.Add(new PointForce()
                {
                    DistanceToPrevious = distanceToPrevious,
                    Value = ValuePDL,
                    Value2 = 0,
                    TypeOfLoadCase01 = TypeOfUILoadCase.VL,
                    Index = Index,
                    LocalEffect = localEffect
                });
                distanceToPrevious = 0;
            }

            if (!ValuePAL.IsZero(1e-9))
            {
                ret.Add(new PointForce()
                {
                    DistanceToPrevious = distanceToPrevious,
                    Value = ValuePAL,
                    Value2 = 0,
                    TypeOfLoadCase01 = TypeOfUILoadCase.VT,
                    Index = Index,
                    LocalEffect = localEffect
                });
                distanceToPrevious = 0;
            }

            if (!ValuePIL.IsZero(1e-9))
            {
                ret.Add(new PointForce()
                {
                    DistanceToPrevious = distanceToPrevious,
                    Value = 0,
                    Value2 = ValuePIL,
                    Index = Index,
                    TypeOfLoadCase02 = TypeOfUILoadCase.QD,
                    LocalEffect = localEffect
                });
                distanceToPrevious = 0;
            }

            if (!ValuePSN.IsZero(1e-9))
            {
                ret.Add(new PointForce()
                {
                    DistanceToPrevious = distanceToPrevious,
                    Value = 0,
                    Value2 = ValuePSN,
                    Index = Index,
                    TypeOfLoadCase02 = TypeOfUILoadCase.QS,
                    LocalEffect = localEffect
                });
                distanceToPrevious = 0;
            }

            if (!ValuePWP.IsZero(1e-9))
            {
                // WH is written to Value under case 01, which matches how the constructor reads it
                // back from case 01.
                ret.Add(new PointForce()
                {
                    DistanceToPrevious = distanceToPrevious,
                    Value = ValuePWP,
                    Index = Index,
                    TypeOfLoadCase01 = TypeOfUILoadCase.WH,
                    LocalEffect = localEffect
                });
                distanceToPrevious = 0;
            }

            if (!ValuePWU.IsZero(1e-9))
            {
                ret.Add(new PointForce()
                {
                    DistanceToPrevious = distanceToPrevious,
                    Value = 0,
                    Value2 = ValuePWU,
                    Index = Index,
                    TypeOfLoadCase02 = TypeOfUILoadCase.WP,
                    LocalEffect = localEffect
                });
                distanceToPrevious = 0;
            }

            if (!ValuePLL.IsZero(1e-9))
            {
                ret.Add(new PointForce()
                {
                    DistanceToPrevious = distanceToPrevious,
                    Value = 0,
                    Value2 = ValuePLL,
                    Index = Index,
                    TypeOfLoadCase02 = TypeOfUILoadCase.FE,
                    LocalEffect = localEffect
                });
                distanceToPrevious = 0;
            }

            return ret;
        }
    }
}
