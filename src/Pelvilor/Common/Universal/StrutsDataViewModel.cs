/*
 * Holds one strut record for binding: count, type and section, with a change notice for each
 * property. StrutsType and StrutsTypeText share one field. The text form gives fixed codes or the
 * resource name for Profile and maps any other text back to Profile. StrutsCount refuses values
 * above 3 but still sends a notice, so a bound editor falls back to the stored value.
 */
using Pelvilor.DataModel.Universal;

namespace Pelvilor.Common.Universal
{
    using System;
    using Pelvilor.DataModel;

    public class StrutsDataViewModel : MyToolkit.Model.ObservableObject
    {
        private int _strutsCount;
        private StrutsType _strutsType;
        private string _strutsSection;
        private int _index;

        public StrutsDataViewModel()
        {
            // default values
            StrutsCount = 1;
        }

        /// <summary>
        /// source must not be null, since each property is read from it.
        /// </summary>
        public StrutsDataViewModel(int index, StrutsData source)
        {
            Index = source.Index;
            StrutsCount = source.StrutsCount;
            StrutsType = source.StrutsType;
            StrutsSection = source.StrutsSection;
        }

        public string StrutsSection
        {
            get
            {
                return _strutsSection;
            }

            set
            {
                if (_strutsSection != value)
                {
                    _strutsSection = value;
                    RaisePropertyChanged("StrutsSection");
                }
            }
        }

        public int Index
        {
            get
            {
                return _index;
            }

            set
            {
                if (_index != value)
                {
                    _index = value;
                    RaisePropertyChanged(nameof(Index));
                }
            }
        }

        public string StrutsTypeText
        {
            get
            {
                switch (StrutsType)
                {
                    case StrutsType.ASB:
                        return "ASB";
                    case StrutsType.HCS:
                        return "HCS";
                    case StrutsType.Profile:
                        return Pelvilor.Resources.Properties.Resources.UM_StrutsProfile;
                    default:
                        return string.Empty;
                }
            }

            set
            {
                // For example, with the type set to Profile, setting "XYZ" differs from the
                // current text and maps to Profile again. StrutsType stays the same, yet
                // StrutsTypeText is raised, so the UI shows the Profile name again. Matching is
                // case-sensitive, so "asb" also becomes Profile.
                if (!string.Equals(StrutsTypeText, value, StringComparison.Ordinal))
                {
                    // conversion to enum
                    switch (value)
                    {
                        case "ASB":
                            StrutsType = StrutsType.ASB;
                            break;
                        case "HCS":
                            StrutsType = StrutsType.HCS;
                            break;
                        default:
                            StrutsType = StrutsType.Profile;
                            break;
                    }

                    // notify something changed
                    RaisePropertyChanged(nameof(StrutsTypeText));
                }
            }
        }

        public int StrutsCount
        {
            get
            {
                return _strutsCount;
            }

            set
            {
                if (_strutsCount != value)
                {
                    // Values above 3 are dropped, but the change is still announced so a bound
                    // field reads the old value back: typing 5 over 2 shows 2 again. Zero and
                    // negative values pass.
                    if (value <= 3)
                    {
                        _strutsCount = value;
                        RaisePropertyChanged(nameof(StrutsCount));
                    }
                    else
                    {
                        RaisePropertyChanged(nameof(StrutsCount));
                    }
                }
            }
        }

        public StrutsType StrutsType
        {
            get => _strutsType;
            set
            {
                if (_strutsType != value)
                {
                    _strutsType = value;
                    // StrutsTypeText is computed from this field, so its change is announced as
                    // well.
                    RaisePropertyChanged(nameof(StrutsTypeText));
                    RaisePropertyChanged(nameof(StrutsType));
                }
            }
        }      
    
    }
}
