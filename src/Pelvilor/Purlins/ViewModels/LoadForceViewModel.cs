/*
 * Holds the editable values of one point load in the purlin load list and converts it to and from
 * the data model's LoadForce records. A model record carries up to two load cases: one in Value,
 * either PDL or PAL, and one in Value2, either PIL, PSN, PWP, PWU or PLL, so the constructor
 * copies them into the matching ValueXXX properties. ToLoadForce goes the other way and emits one
 * record per non-zero value. MemberRoleList lazily builds the bay choices that SetEnabled switches
 * on or off. CountryCode and IsInitialized raise change notifications only when their value really
 * changes.
 */
using CI;
using Pelvilor.Common;
using Pelvilor.Common.Helpers;
using Pelvilor.DataModel;
using CountryCode = Pelvilor.DataModel.CountryCode;
using Pelvilor.DataModel.Purlins;
using Pelvilor.Resources.Properties;
using System;
using System.Collections.Generic;

namespace Pelvilor.Purlins.ViewModels
{
    using Resources = Pelvilor.Resources.Properties.Resources;

    /// <summary>
    /// View Model für das MyDynamicComboControl.
    /// Ermöglicht das Ändern der in der Liste der Side-Rail-LoadCases definierten Werte.
    /// </summary>
    /// <seealso cref="Pelvilor.Common.LoadForces.LoadForceViewModelBase" />
    public class LoadForceViewModel : Pelvilor.Common.LoadForces.LoadForceViewModelBase
    {
        #region Constructor

        /// <summary>
        /// Builds an empty row, not yet tied to a model record.
        /// </summary>
        public LoadForceViewModel()
        {
            // Same start distance as the constructor below uses when it gets no source record.
            DistanceToPrevious = 0.2;
            IsInitialized = false;
        }

        /// <summary>
        /// Builds a row for the record at the given position, or an empty row when source is null.
        /// </summary>
        public LoadForceViewModel(int index, LoadForce source, IList<TypeOfUILoadCase> loadCaseTypes, CountryCode countryCode)
        {
            // Kept only when source is null; otherwise the record's own Index below replaces it.
            Index = index;

            if (source is null)
            {
                DistanceToPrevious = 0.2;
                IsInitialized = false;
            }
            else
            {
                DistanceToPrevious = source.DistanceToPrevious;

                // Only PDL and PAL are read from Value; any other type in this slot leaves every
                // ValueXXX untouched.
                switch (source.TypeOfLoadCase01)
                {
                    case TypeOfUILoadCase.PDL:
                        ValuePDL = source.Value;
                        break;

                    case TypeOfUILoadCase.PAL:
                        ValuePAL = source.Value;
                        break;
                }

                // Value2 holds the second load case; a type not listed here is dropped without
                // notice.
                switch (source.TypeOfLoadCase02)
                {
                    case TypeOfUILoadCase.PIL:
                        ValuePIL = source.Value2;
                        break;

                    case TypeOfUILoadCase.PSN:
                        ValuePSN = source.Value2;
                        break;

                    case TypeOfUILoadCase.PWP:
                        ValuePWP = source.Value2;
                        break;

                    case TypeOfUILoadCase.PWU:
                        ValuePWU = source.Value2;
                        break;

                    case TypeOfUILoadCase.PLL:
                        ValuePLL = source.Value2;
                        break;
                }

                BayIndex = source.BayIndex;
                Index = source.Index;
                // Marks the row as loaded from a record, unlike the empty rows built above.
                IsInitialized = true;
            }

            // Set on both paths, so even an empty row knows which entry mask to show.
            CountryCode = countryCode;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Länderaktiver Code. 
        /// Bestimmt, welche Eintragsmaske in der DataView verwendet wird.
        /// </summary>
        /// <value>Hier als <see cref="CountryCode"/> enum.</value>
        public CountryCode CountryCode
        {
            get => _countryCode;
            set
            {
                // Equal values return early, so no PropertyChanged event is raised for them.
                if (_countryCode == value) return;

                _countryCode = value;
                RaisePropertyChanged(this.GetPropertyName(m => m.CountryCode));
            }
        }

        /// <summary>
        /// ListItemData für die ComboBox im Editiermodus für die einfeldrigen Pfetten.
        /// Wird im Designer entsprechend mit dem <see cref="MyDynamicComboControl"/> verwendet und angezeigt.
        /// </summary>
        /// <value>Als <see cref="IEnumerable{ListItemData}"/> </value>
        public IEnumerable<ListItemData> MemberRoleList
        {
            // The list is built on first read, so SetEnabled and the view share the same item
            // objects.
            get
            {
                if (_memberRoleSelection == null)
                {
                    SetupMemberSelectionList();
                }

                return _memberRoleSelection;
            }
        }

        /// <summary>
        /// Creates four choices with Values 0 to 3: all bays, then the first, second and third bay.
        /// Only the all-bays choice has no tooltip.
        /// </summary>
        private void SetupMemberSelectionList()
        {
            _memberRoleSelection = new List<ListItemData>
            {
                new ListItemData
                {
                    DisplayValue = Resources.SS_AllBays,
                    Value = 0,
                },
                new ListItemData
                {
                    DisplayValue = Resources.SS_1stBay,
                    ToolTip = Resources.SS_1stBayTT,
                    Value = 1,
                },
                new ListItemData
                {
                    DisplayValue = Resources.SS_2ndBay,
                    ToolTip = Resources.SS_2ndBayTT,
                    Value = 2,
                },
                new ListItemData
                {
                    DisplayValue = Resources.SS_3rdBay,
                    ToolTip = Resources.SS_3rdBayTT,
                    Value = 3,
                },
            };
        }

        /// <summary>
        /// IsInitialized bestimmt ob das ViewModel initialisiert ist oder nicht.
        /// </summary>
        public bool IsInitialized
        {
            // Setting the same value again raises no PropertyChanged event.
            get => _isInitialized;
            set
            {
                if (_isInitialized == value) return;

                _isInitialized = value;
                RaisePropertyChanged(this.GetPropertyName(m => m.IsInitialized));
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Set from the dialog's flag: the bay selection of an overhang two-span or cantilever
        /// beam has a bay that takes no loads.
        /// </summary>
        public bool ExBayIndex { get; set; }

        /// <summary>
        /// Enables or disables every entry of the bay selection.
        /// </summary>
        public void SetEnabled(bool enabled)
        {
            // Reading MemberRoleList builds the list if it is still null, so this works before the
            // view has bound to it.
            foreach (var item in MemberRoleList)
                item.IsEnabled = enabled;
        }

        /// <summary>
        /// Wandelt die ViewModel-Daten in das <see cref="LoadForce"/> um.
        /// </summary>
        /// <returns>Gibt eine IList<<see cref="LoadForce"/>> zurück, die ggf. leer ist (Zero-Einträge werden übersprungen).</returns>
        public IList<LoadForce> ToLoadForce()
        {
            // Each value that is not zero becomes its own record. Records for the same row share
            // BayIndex and Index.
            IList<LoadForce> vs = new List<LoadForce>();
            // Only the first record written takes the row's distance. Every later one gets 0.0, so
            // all records sit at the same point. For example, DistanceToPrevious 0.5 with PDL 2
            // and PSN 1.2 gives two records: PDL at 0.5 and then PSN at 0.0.
            var d2p = DistanceToPrevious;

            // Values that IsZero treats as zero within 1e-09 make no record. If all seven are
            // zero, the list comes back empty and the row's distance is not written at all.
            if (!ValuePDL.IsZero(1e-09))
            {
                // Neue LoadForce-Nomenklatur als UI-LoadCase:
                vs.Add(new LoadForce()
                {
                    DistanceToPrevious = d2p,
                    Value = ValuePDL,
                    Value2 = 0.0,
                    BayIndex = BayIndex,
                    TypeOfLoadCase01 = TypeOfUILoadCase.PDL,
                    Index = Index
                });

                // Later records stack on this one's position instead of adding the distance again.
                d2p = 0.0;
            }

            // The same checks apply here as for PDL. The order of these blocks decides which load
            // case gets the distance.
            if (!ValuePAL.IsZero(1e-09))
            {
                // Neue LoadForce-Nomenklatur als UI-LoadCase:
                vs.Add(new LoadForce()
                {
                    DistanceToPrevious = d2p,
                    Value = ValuePAL,
                    Value2 = 0.0,
                    BayIndex = BayIndex,
                    TypeOfLoadCase01 = TypeOfUILoadCase.PAL,
                    Index = Index
                });

                d2p = 0.0;
            }

            // From here on, the value goes into Value2 and the type into TypeOfLoadCase02, while
            // Value stays 0.0. This matches how the constructor reads the second slot.
            if (!ValuePIL.IsZero(1e-09))
            {
                // Neue LoadForce-Nomenklatur als UI-LoadCase:
                vs.Add(new LoadForce()
                {
                    DistanceToPrevious = d2p,
                    Value = 0.0,
                    Value2 = ValuePIL,
                    BayIndex = BayIndex,
                    TypeOfLoadCase02 = TypeOfUILoadCase.PIL,
                    Index = Index
                });

                d2p = 0.0;
            }

            if (!ValuePSN.IsZero(1e-09))
            {
                // Neue LoadForce-Nomenklatur als UI-LoadCase:
                vs.Add(new LoadForce()
                {
                    DistanceToPrevious = d2p,
                    Value = 0.0,
                    Value2 = ValuePSN,
                    BayIndex = BayIndex,
                    TypeOfLoadCase02 = TypeOfUILoadCase.PSN,
                    Index = Index
                });

                d2p = 0.0;
            }

            if (!ValuePWP.IsZero(1e-09))
            {
                // Neue LoadForce-Nomenklatur als UI-LoadCase:
                vs.Add(new LoadForce()
                {
                    DistanceToPrevious = d2p,
                    Value = 0.0,
                    Value2 = ValuePWP,
                    BayIndex = BayIndex,
                    TypeOfLoadCase02 = TypeOfUILoadCase.PWP,
                    Index = Index
                });

                d2p = 0.0;
            }

            if (!ValuePWU.IsZero(1e-09))
            {
                // Neue LoadForce-Nomenklatur als UI-LoadCase:
                vs.Add(new LoadForce()
                {
                    DistanceToPrevious = d2p,
                    Value = 0.0,
                    Value2 = ValuePWU,
                    BayIndex = BayIndex,
                    TypeOfLoadCase02 = TypeOfUILoadCase.PWU,
                    Index = Index
                });

                d2p = 0.0;
            }

            // PLL is checked last, so it gets the distance only if all six values before it are
            // zero.
            if (!ValuePLL.IsZero(1e-09))
            {
                // Neue LoadForce-Nomenklatur als UI-LoadCase:
                vs.Add(new LoadForce()
                {
                    DistanceToPrevious = d2p,
                    Value = 0.0,
                    Value2 = ValuePLL,
                    BayIndex = BayIndex,
                    TypeOfLoadCase02 = TypeOfUILoadCase.PLL,
                    Index = Index
                });

                d2p = 0.0;
            }

            // The list can have from zero to seven entries, in the fixed order PDL, PAL, PIL, PSN,
            // PWP, PWU, PLL.
            return vs;
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Liefert den kleinsten Wert der 7 Stress-Einträge.
        /// </summary>
        /// <returns>Gibt den kleinsten Wert zurück.</returns>
        internal double MinimumLoadValue()
            => MathHelper.Min(ValuePLL, ValuePAL, ValuePDL, ValuePSN, ValuePWP, ValuePWU, ValuePIL);
        
        /// <summary>
        /// Liefert den größten Wert der 7 Stress-Einträge.
        /// </summary>
        /// <returns>Gibt den größten Wert zurück.</returns>
        internal double MaximumLoadValue()
            => MathHelper.Max(ValuePLL, ValuePAL, ValuePDL, ValuePSN, ValuePWP, ValuePWU, ValuePIL);
        

        #endregion

        #region Private fields

        /// <summary>
        /// Backing field for CountryCode; compared in the setter to hold back repeated
        /// notifications.
        /// </summary>
        CountryCode _countryCode;
        /// <summary>
        /// Stays null until MemberRoleList or SetEnabled reads it for the first time.
        /// </summary>
        IList<ListItemData> _memberRoleSelection;
        /// <summary>
        /// Backing field for IsInitialized; false until a row is filled from a source record.
        /// </summary>
        bool _isInitialized;

        #endregion
    }
}
