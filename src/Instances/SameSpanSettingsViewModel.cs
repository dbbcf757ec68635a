/*
 * Holds an editable copy of a SameSpanDataCalculationSettings object for a WPF settings view.
 * LoadFrom copies each setting into a private field, the bound properties notify the view only
 * when a new value differs from the stored one, and ToSettings writes the values back into the
 * object LoadFrom kept. The overlap elongation is also exposed as integer percentage texts, split
 * in the constructor and recombined by GetOverlapElongation. Two flags read once from the command
 * line decide which regional parts of the view are visible. The support indices, material and
 * yield strength live only in this view model and are never copied to or from the settings object.
 */
#nullable enable
using Prism.Mvvm;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Instances
{
    /// <summary>
    /// View Model for Calculation Settings view
    /// </summary>
    internal sealed partial class SameSpanSettingsViewModel : ViewModelBase
    {
        /// <summary>
        /// The settings instance given to LoadFrom. ToSettings writes into this same object rather
        /// than a new one, so extracting settings changes the caller's instance in place.
        /// </summary>
        private SameSpanDataCalculationSettings dataObject;
        private double slendernessLimLowerButt;
        private double slendernessLimLowerSleeved;
        private double slendernessLimLowerHeb;
        private double slendernessLimLowerSelsalix;
        private double slendernessLimUpperButt;
        private StiffnessesType stiffForDefl;
        private double normalForceAeffCriterium;
        private bool calculateTransversalForces;
        private double increaseDefl2ndOrderCoeff;
        private bool increaseMoment2ndOrder;
        private double bkPw1;
        private double bkWe;
        private double bkWi;
        private bool isEta;
        /// <summary>
        /// Holds whatever array data.Eta returned. Arrays are reference types, so editing its
        /// elements changes every holder of that reference and raises no notification here.
        /// </summary>
        private double[] eta;
        private double alphaZg;
        private double kw;
        private CheckedCond checkedConditions;
        /// <summary>
        /// Backs the public property CustomMcrCoef. The field and property names differ, so search
        /// for both when tracing this setting.
        /// </summary>
        private bool usercustomMcrCoef;
        private double c1e;
        private double c2e;
        private double c3e;
        private double psie;
        private double c1i;
        private double c2i;
        private double c3i;
        private double psii;
        private bool condition_ForSP;
        /// <summary>
        /// Compared in its setter through the default equality comparer rather than ==, so the
        /// setter works whether or not OverlapElongation defines that operator.
        /// </summary>
        private OverlapElongation selsalixElongation;
        private bool distorsion;
        private double negativeDeflectionMomentRatioSS;
        private double zeroMomentLimitPositionSS;
        private double compressedFlangeCoeff;
        private bool exportIntoXLS;
        private double roofAngleMin;
        private double roofAngleMax;
        private bool simpleButtBeam;
        /// <summary>
        /// Neither LoadFrom nor ToSettings touches this field, so it stays at the double default of
        /// zero until something assigns YieldStrength.
        /// </summary>
        private double yieldStrength;
        /// <summary>
        /// These three support indices and crossSectionMaterial are also outside LoadFrom and
        /// ToSettings. The indices start at zero.
        /// </summary>
        private int firstInternalSupport;
        private int firstInternalSupportLong;
        private int internalSupport;
        /// <summary>
        /// Starts at 550, which matches the Value of the last entry in Materials, so the material
        /// list has a matching entry before anything is assigned.
        /// </summary>
        private int crossSectionMaterial = 550;

        /// <summary>
        /// Static readonly, so this is evaluated once when the type is first initialised, and later
        /// changes to the arguments are never seen. Together with isCz it drives BrVisibility and
        /// CzVisibility.
        /// </summary>
        private readonly static bool isBr = CommandLineArgs.Contains("br");
        private readonly static bool isCz = CommandLineArgs.Contains("cz");

        /// <summary>
        /// Shared setter pattern used by most properties below. An equal value returns early, so no
        /// notification fires. Otherwise the name, field and new value go to ViewModelBase.Set, and
        /// RaisePropertyChanged is called explicitly for the same name.
        /// </summary>
        public double SlendernessLimLowerButt
        {
            get => slendernessLimLowerButt; set
            {
                // This is exact double equality, so 0.1 and 0.1000000001 count as different. NaN
                // never equals itself, so assigning NaN always passes this check and notifies.
                if (slendernessLimLowerButt == value)
                    return;
                Set(nameof(SlendernessLimLowerButt), ref slendernessLimLowerButt, value);
                this.RaisePropertyChanged(nameof(SlendernessLimLowerButt));
            }
        }
        public double SlendernessLimLowerSleeved
        {
            get => slendernessLimLowerSleeved; set
            {
                if (slendernessLimLowerSleeved == value)
                    return;
                Set(nameof(SlendernessLimLowerSleeved), ref slendernessLimLowerSleeved, value);
                this.RaisePropertyChanged(nameof(SlendernessLimLowerSleeved));
            }
        }
        public double SlendernessLimLowerHeb
        {
            get => slendernessLimLowerHeb;
            set
            {
                if (slendernessLimLowerHeb == value)
                    return;
                Set(nameof(SlendernessLimLowerHeb), ref slendernessLimLowerHeb, value);
                this.RaisePropertyChanged(nameof(SlendernessLimLowerHeb));
            }
        }
        public double SlendernessLimLowerSelsalix
        {
            get => slendernessLimLowerSelsalix;
            set
            {
                if (slendernessLimLowerSelsalix == value)
                    return;
                Set(nameof(SlendernessLimLowerSelsalix), ref slendernessLimLowerSelsalix, value);
                this.RaisePropertyChanged(nameof(SlendernessLimLowerSelsalix));
            }
        }
        public double SlendernessLimUpperButt
        {
            get => slendernessLimUpperButt;
            set
            {
                if (slendernessLimUpperButt == value)
                    return;
                Set(nameof(SlendernessLimUpperButt), ref slendernessLimUpperButt, value);
                this.RaisePropertyChanged(nameof(SlendernessLimUpperButt));
            }
        }
        /// <summary>
        /// Enum values compare by their underlying number, so reassigning the current
        /// StiffnessesType member is a no-op.
        /// </summary>
        public StiffnessesType StiffForDefl
        {
            get => stiffForDefl; set
            {
                if (stiffForDefl == value)
                    return;
                Set(nameof(StiffForDefl), ref stiffForDefl, value);
                this.RaisePropertyChanged(nameof(StiffForDefl));
            }
        }
        public double NormalForceAeffCriterium
        {
            get => normalForceAeffCriterium; set
            {
                if (normalForceAeffCriterium == value)
                    return;
                Set(nameof(NormalForceAeffCriterium), ref normalForceAeffCriterium, value);
                this.RaisePropertyChanged(nameof(NormalForceAeffCriterium));
            }
        }
        public bool CalculateTransversalForces
        {
            get => calculateTransversalForces; set
            {
                if (calculateTransversalForces == value)
                    return;
                Set(nameof(CalculateTransversalForces), ref calculateTransversalForces, value);
                this.RaisePropertyChanged(nameof(CalculateTransversalForces));
            }
        }
        public double IncreaseDefl2ndOrderCoeff
        {
            get => increaseDefl2ndOrderCoeff; set
            {
                if (increaseDefl2ndOrderCoeff == value)
                    return;
                Set(nameof(IncreaseDefl2ndOrderCoeff), ref increaseDefl2ndOrderCoeff, value);
                this.RaisePropertyChanged(nameof(IncreaseDefl2ndOrderCoeff));
            }
        }
        public bool IncreaseMoment2ndOrder
        {
            get => increaseMoment2ndOrder; set
            {
                if (increaseMoment2ndOrder == value)
                    return;
                Set(nameof(IncreaseMoment2ndOrder), ref increaseMoment2ndOrder, value);
                this.RaisePropertyChanged(nameof(IncreaseMoment2ndOrder));
            }
        }
        public double BkPw1
        {
            get => bkPw1; set
            {
                if (bkPw1 == value)
                    return;
                Set(nameof(BkPw1), ref bkPw1, value);
                this.RaisePropertyChanged(nameof(BkPw1));
            }
        }
        public double BkWe
        {
            get => bkWe; set
            {
                if (bkWe == value)
                    return;
                Set(nameof(BkWe), ref bkWe, value);
                this.RaisePropertyChanged(nameof(BkWe));
            }
        }
        public double BkWi
        {
            get => bkWi; set
            {
                if (bkWi == value)
                    return;
                Set(nameof(BkWi), ref bkWi, value);
                this.RaisePropertyChanged(nameof(BkWi));
            }
        }
        /// <summary>
        /// IsEta and Eta are stored and saved independently. Changing this flag neither clears nor
        /// replaces the array.
        /// </summary>
        public bool IsEta
        {
            get => isEta; set
            {
                if (isEta == value) return;
                Set(nameof(IsEta), ref isEta, value);
                this.RaisePropertyChanged(nameof(IsEta));
            }
        }
        /// <summary>
        /// The guard is a reference comparison. A new array with identical contents still counts as
        /// a change and notifies, while the same array with altered elements returns early.
        /// </summary>
        public double[] Eta
        {
            get => eta; set
            {
                if (eta == value)
                    return;
                Set(nameof(Eta), ref eta, value);
                this.RaisePropertyChanged(nameof(Eta));
            }
        }
        public double AlphaZg
        {
            get => alphaZg; set
            {
                if (alphaZg == value)
                    return;
                Set(nameof(AlphaZg), ref alphaZg, value);
                this.RaisePropertyChanged(nameof(AlphaZg));
            }
        }
        public double Kw
        {
            get => kw; set
            {
                if (kw == value)
                    return;
                Set(nameof(Kw), ref kw, value);
                this.RaisePropertyChanged(nameof(Kw));
            }
        }
        /// <summary>
        /// Compared with ==, so the result depends on how CheckedCond defines equality. For a class
        /// without an overloaded operator, only a different instance gets past the guard.
        /// </summary>
        public CheckedCond CheckedConditions
        {
            get => checkedConditions; set
            {
                if (checkedConditions == value)
                    return;
                Set(nameof(CheckedConditions), ref checkedConditions, value);
                this.RaisePropertyChanged(nameof(CheckedConditions));
            }
        }
        public bool CustomMcrCoef
        {
            get => usercustomMcrCoef; set
            {
                if (usercustomMcrCoef == value)
                    return;
                Set(nameof(CustomMcrCoef), ref usercustomMcrCoef, value);
                this.RaisePropertyChanged(nameof(CustomMcrCoef));
            }
        }
        /// <summary>
        /// The e coefficients (C1e, C2e, C3e, Psie) and the i coefficients (C1i, C2i, C3i, Psii)
        /// form two separate groups. Each value round-trips unchanged between this view model and
        /// the settings object.
        /// </summary>
        public double C1e
        {
            get => c1e; set
            {
                if (c1e == value)
                    return;
                Set(nameof(C1e), ref c1e, value);
                this.RaisePropertyChanged(nameof(C1e));
            }
        }
        public double C2e
        {
            get => c2e; set
            {
                if (c2e == value)
                    return;
                Set(nameof(C2e), ref c2e, value);
                this.RaisePropertyChanged(nameof(C2e));
            }
        }
        public double C3e
        {
            get => c3e; set
            {
                if (c3e == value)
                    return;
                Set(nameof(C3e), ref c3e, value);
                this.RaisePropertyChanged(nameof(C3e));
            }
        }
        public double Psie
        {
            get => psie; set
            {
                if (psie == value)
                    return;
                Set(nameof(Psie), ref psie, value);
                this.RaisePropertyChanged(nameof(Psie));
            }
        }
        public double C1i
        {
            get => c1i; set
            {
                if (c1i == value)
                    return;
                Set(nameof(C1i), ref c1i, value);
                this.RaisePropertyChanged(nameof(C1i));
            }
        }
        public double C2i
        {
            get => c2i; set
            {
                if (c2i == value)
                    return;
                Set(nameof(C2i), ref c2i, value);
                this.RaisePropertyChanged(nameof(C2i));
            }
        }
        public double C3i
        {
            get => c3i; set
            {
                if (c3i == value)
                    return;
                Set(nameof(C3i), ref c3i, value);
                this.RaisePropertyChanged(nameof(C3i));
            }
        }
        public double Psii
        {
            get => psii; set
            {
                if (psii == value)
                    return;
                Set(nameof(Psii), ref psii, value);
                this.RaisePropertyChanged(nameof(Psii));
            }
        }
        public bool Condition_ForSP
        {
            get => condition_ForSP; set
            {
                if (condition_ForSP == value)
                    return;
                Set(nameof(Condition_ForSP), ref condition_ForSP, value);
                this.RaisePropertyChanged(nameof(Condition_ForSP));
            }
        }
        /// <summary>
        /// Unlike the other setters, this one relies on OverlapElongation's own Equals. For a class
        /// that does not override it, only a different instance is treated as a change.
        /// </summary>
        public OverlapElongation SelsalixElongation
        {
            get => selsalixElongation; set
            {
                if (EqualityComparer<OverlapElongation>.Default.Equals(selsalixElongation, value))
                    return;
                Set(nameof(SelsalixElongation), ref selsalixElongation, value);
                this.RaisePropertyChanged(nameof(SelsalixElongation));
            }
        }
        public bool Distorsion
        {
            get => distorsion; set
            {
                if (distorsion == value)
                    return;
                Set(nameof(Distorsion), ref distorsion, value);
                this.RaisePropertyChanged(nameof(Distorsion));
            }
        }

        /// <summary>
        /// Both SS-suffixed values are plain doubles copied unchanged to and from the settings
        /// object. Neither is checked against the other here.
        /// </summary>
        public double NegativeDeflectionMomentRatioSS
        {
            get => negativeDeflectionMomentRatioSS; set
            {
                if (negativeDeflectionMomentRatioSS == value)
                    return;
                Set(nameof(NegativeDeflectionMomentRatioSS), ref negativeDeflectionMomentRatioSS, value);
                this.RaisePropertyChanged(nameof(NegativeDeflectionMomentRatioSS));
            }
        }
        public double ZeroMomentLimitPositionSS
        {
            get => zeroMomentLimitPositionSS; set
            {
                if (zeroMomentLimitPositionSS == value)
                    return;
                Set(nameof(ZeroMomentLimitPositionSS), ref zeroMomentLimitPositionSS, value);
                this.RaisePropertyChanged(nameof(ZeroMomentLimitPositionSS));
            }
        }
        public double CompressedFlangeCoeff
        {
            get => compressedFlangeCoeff; set
            {
                if (compressedFlangeCoeff == value)
                    return;
                Set(nameof(CompressedFlangeCoeff), ref compressedFlangeCoeff, value);
                this.RaisePropertyChanged(nameof(CompressedFlangeCoeff));
            }
        }
        public bool ExportIntoXLS
        {
            get => exportIntoXLS; set
            {
                if (exportIntoXLS == value)
                    return;
                Set(nameof(ExportIntoXLS), ref exportIntoXLS, value);
                this.RaisePropertyChanged(nameof(ExportIntoXLS));
            }
        }
        /// <summary>
        /// Min roof angle to consider IS algorithms for Transverse forces.
        /// </summary>
        public double RoofAngleMin
        {
            get => roofAngleMin; set
            {
                if (roofAngleMin == value)
                    return;
                Set(nameof(RoofAngleMin), ref roofAngleMin, value);
                this.RaisePropertyChanged(nameof(RoofAngleMin));
            }
        }
        /// <summary>
        /// Max roof angle to consider IS algorithms for Transverse forces.
        /// </summary>
        public double RoofAngleMax
        {
            get => roofAngleMax; set
            {
                if (roofAngleMax == value)
                    return;
                Set(nameof(RoofAngleMax), ref roofAngleMax, value);
                this.RaisePropertyChanged(nameof(RoofAngleMax));
            }
        }

        /// <summary>
        /// Round-trips with the settings object like the settings above. Its setter uses the same
        /// early-return and Set pattern.
        /// </summary>
        public bool SimpleButtBeam
        {
            get => simpleButtBeam; set
            {
                if (simpleButtBeam == value)
                    return;
                Set(nameof(SimpleButtBeam), ref simpleButtBeam, value);
                this.RaisePropertyChanged(nameof(SimpleButtBeam));
            }
        }

        /// <summary>
        /// These are plain auto-properties without change notification. The constructor fills them
        /// once, and assigning them later from code does not refresh a bound view.
        /// </summary>
        public int SelsalixPercentageBaseText { get; set; }
        public int SelsalixPercentageThdText { get; set; }
        public int SelsalixPercentage2ndOrderText { get; set; }

        /// <summary>
        /// LoadFrom runs first, so a null argument throws ArgumentNullException before
        /// SelsalixElongation is dereferenced on the next line.
        /// </summary>
        public SameSpanSettingsViewModel(SameSpanDataCalculationSettings dataToInsert)
        {
            LoadFrom(dataToInsert);
            // GetPercentage yields a pair. The second value becomes the base text, and the first
            // becomes both the third-order and second-order texts, so those two start out equal.
            var (beforeText, afterText) = dataToInsert.SelsalixElongation.GetPercentage();

            this.SelsalixPercentageBaseText = afterText;
            this.SelsalixPercentageThdText = beforeText;
            this.SelsalixPercentage2ndOrderText = beforeText;
        }

        /// <summary>
        /// Inserts data to form from object.
        /// Useful for inserting data after creation of object or opening this form.
        /// </summary>
        /// <param name="data"> Data to insert</param>
        public void LoadFrom(SameSpanDataCalculationSettings data)
        {
            // Null input throws rather than leaving the view model without a backing object for
            // ToSettings.
            if (data is null)
                throw new ArgumentNullException(nameof(data));

            // Kept so ToSettings can write back into this same instance instead of building a new
            // one.
            this.dataObject = data;

            // The assignments go straight to the backing fields and bypass the setters, so no
            // PropertyChanged is raised. If LoadFrom runs again on a view model that is already
            // bound, the view is not told about the new values.
            this.slendernessLimLowerButt = data.SlendernessLimLowerButt;
            this.slendernessLimLowerSleeved = data.SlendernessLimLowerSleeved;
            this.slendernessLimLowerHeb = data.SlendernessLimLowerHeb;
            this.slendernessLimLowerSelsalix = data.SlendernessLimLowerSelsalix;
            this.slendernessLimUpperButt = data.SlendernessLimUpperButt;
            this.stiffForDefl = data.StiffForDefl;
            this.normalForceAeffCriterium = data.NormalForceAeffCriterium;
            this.calculateTransversalForces = data.CalculateTransversalForces;
            this.increaseDefl2ndOrderCoeff = data.IncreaseDefl2ndOrderCoeff;
            this.increaseMoment2ndOrder = data.IncreaseMoment2ndOrder;
            this.bkPw1 = data.BkPw1;
            this.bkWe = data.BkWe;
            this.bkWi = data.BkWi;
            this.isEta = data.IsEta;
            // Only the array reference is taken here. The view model and the settings object then
            // share one array until either is given a different one.
            this.eta = data.Eta;
            this.alphaZg = data.AlphaZg;
            this.kw = data.Kw;
            this.checkedConditions = data.CheckedConditions;
            this.usercustomMcrCoef = data.CustomMcrCoef;
            this.c1e = data.C1e;
            this.c2e = data.C2e;
            this.c3e = data.C3e;
            this.psie = data.Psie;
            this.c1i = data.C1i;
            this.c2i = data.C2i;
            this.c3i = data.C3i;
            this.psii = data.Psii;
            this.condition_ForSP = data.Condition_ForSP;
            // The percentage texts are derived from the elongation only in the constructor.
            // Calling LoadFrom later updates this field but leaves those texts at their earlier
            // values.
            this.selsalixElongation = data.SelsalixElongation;
            this.distorsion = data
                .Distorsion;
            this.negativeDeflectionMomentRatioSS = data.NegativeDeflectionMomentRatioSS;
            this.zeroMomentLimitPositionSS = data.ZeroMomentLimitPositionSS;
            this.compressedFlangeCoeff = data.CompressedFlangeCoeff;
            this.exportIntoXLS = data.ExportIntoXLS;
            this.roofAngleMin = data.RoofAngleMin;
            this.roofAngleMax = data.RoofAngleMax;
            this.simpleButtBeam = data.SimpleButtBeam;
        }

        /// <summary>
        /// Extracts data from form to object so they can be saved in project data.
        /// </summary>
        public SameSpanDataCalculationSettings ToSettings()
        {
            // With this fallback the method never returns null. A newly created object starts with
            // whatever defaults its parameterless constructor gives, and every value below then
            // overwrites them.
            if (dataObject is null)
                dataObject = new SameSpanDataCalculationSettings();
            
            // Each loaded value is copied back. Values that LoadFrom does not read (YieldStrength,
            // Material, the support indices and the percentage texts) are not written to the
            // object either.
            dataObject.SlendernessLimLowerButt = SlendernessLimLowerButt;
            dataObject.SlendernessLimLowerSleeved = SlendernessLimLowerSleeved;
            dataObject.SlendernessLimLowerHeb = SlendernessLimLowerHeb;
            dataObject.SlendernessLimLowerSelsalix = SlendernessLimLowerSelsalix;
            dataObject.SlendernessLimUpperButt = SlendernessLimUpperButt;
            dataObject.StiffForDefl = StiffForDefl;

            dataObject.NormalForceAeffCriterium = NormalForceAeffCriterium;
            dataObject.CalculateTransversalForces = CalculateTransversalForces;

            dataObject.IncreaseDefl2ndOrderCoeff = IncreaseDefl2ndOrderCoeff;
            dataObject.IncreaseMoment2ndOrder = IncreaseMoment2ndOrder;
            dataObject.BkPw1 = BkPw1;
            dataObject.BkWe = BkWe;
            dataObject.BkWi = BkWi;
            dataObject.IsEta = IsEta;
            // The same array reference goes back to the object, so any element edits made in the
            // meantime are already visible there.
            dataObject.Eta = Eta;
            dataObject.AlphaZg = AlphaZg;
            dataObject.Kw = Kw;
            dataObject.CheckedConditions = CheckedConditions;
            dataObject.CustomMcrCoef = CustomMcrCoef;
            dataObject.C1e = C1e;
            dataObject.C2e = C2e;
            dataObject.C3e = C3e;
            dataObject.Psie = Psie;
            dataObject.C1i = C1i;
            dataObject.C2i = C2i;
            dataObject.C3i = C3i;
            dataObject.Psii = Psii;
            dataObject.Condition_ForSP = Condition_ForSP;
            // This stores the SelsalixElongation property, not the result of GetOverlapElongation.
            // Edits to the percentage texts reach the settings object only if a caller first
            // copies that result into SelsalixElongation.
            dataObject.SelsalixElongation = SelsalixElongation;
            dataObject.Distorsion = Distorsion;
            dataObject.NegativeDeflectionMomentRatioSS = NegativeDeflectionMomentRatioSS;
            dataObject.ZeroMomentLimitPositionSS = ZeroMomentLimitPositionSS;
            dataObject.CompressedFlangeCoeff = CompressedFlangeCoeff;
            // The last four values are read from backing fields rather than through the
            // properties. The result is the same, because each of those getters returns its field
            // unchanged.
            dataObject.ExportIntoXLS = exportIntoXLS;
            dataObject.RoofAngleMin = roofAngleMin;
            dataObject.RoofAngleMax = roofAngleMax;
            dataObject.SimpleButtBeam = simpleButtBeam;

            // Returns the same instance it just changed, which is normally the object passed to
            // LoadFrom.
            return dataObject;
        }

        /// <summary>
        /// Collapsed rather than Hidden, so controls bound to these values take no layout space
        /// when their flag is off.
        /// </summary>
        public Visibility BrVisibility => isBr ? Visibility.Visible : Visibility.Collapsed;
        public Visibility CzVisibility => isCz ? Visibility.Visible : Visibility.Collapsed;
        // ReSharper disable once UnusedMember.Global
        public int FirstInternalSupport
        {
            // The support and material setters assign the field and raise one notification
            // directly instead of calling Set like the settings above. Their values are never
            // saved by ToSettings.
            get => firstInternalSupport; set
            {
                if (firstInternalSupport == value)
                    return;

                // Any int is accepted, including negative values. There is no range check here,
                // and ValidateProperty reports nothing for this property either.
                firstInternalSupport = value;
                RaisePropertyChanged(nameof(FirstInternalSupport));
            }
        }
        // ReSharper disable once UnusedMember.Global
        public int FirstInternalSupportLong
        {
            get => firstInternalSupportLong; set
            {
                if (firstInternalSupportLong == value)
                    return;
                firstInternalSupportLong = value;
                RaisePropertyChanged(nameof(FirstInternalSupportLong));
            }
        }
        // ReSharper disable once UnusedMember.Global
        public int InternalSupport
        {
            get => internalSupport; set
            {
                if (internalSupport == value)
                    return;
                internalSupport = value;
                RaisePropertyChanged(nameof(InternalSupport));
            }
        }
        // ReSharper disable once UnusedMember.Global
        public int Material
        {
            // Backed by crossSectionMaterial. The stored value is meant to match one of the Value
            // numbers in Materials, but the setter does not enforce that.
            get => crossSectionMaterial; set
            {
                if (crossSectionMaterial == value) return;
                crossSectionMaterial = value;
                RaisePropertyChanged(nameof(Material));
            }
        }

        /// <summary>
        /// Each read builds a new array with new items. A binding that reads the property twice
        /// receives different objects that carry the same values 300, 400 and 550.
        /// </summary>
        public IEnumerable<ListItemData> Materials => new[]
        {
            new ListItemData { Value = 300, DisplayValue = StringTable.DecodeString(15426), ToolTip = StringTable.DecodeString(15433) },
            new ListItemData { Value = 400, DisplayValue = StringTable.DecodeString(15458), ToolTip = StringTable.DecodeString(15465) },
            new ListItemData { Value = 550, DisplayValue = StringTable.DecodeString(15490), ToolTip = StringTable.DecodeString(15497) },
        };

        /// <summary>
        /// Each Value carries a StiffnessesType member, the same type as StiffForDefl. A selection
        /// from this list can therefore be stored in that property without conversion.
        /// </summary>
        public IEnumerable<ListItemData> StiffnessesForDefl => new[]
        {
            new ListItemData { Value = StiffnessesType.Full, DisplayValue = Pelvilor.Resources.Properties.Resources.VS_StiffFull, ToolTip = Pelvilor.Resources.Properties.Resources.VS_StiffFullTT },
            new ListItemData { Value = StiffnessesType.Effective, DisplayValue = Pelvilor.Resources.Properties.Resources.VS_StiffEffective, ToolTip = Pelvilor.Resources.Properties.Resources.VS_StiffEffectiveTT },
        };

        /// <summary>
        /// Uses the same guarded Set pattern as the saved settings, but it is one of the values
        /// that ToSettings leaves out.
        /// </summary>
        public double YieldStrength
        {
            get => yieldStrength; set
            {
                if (yieldStrength == value) return;
                Set(nameof(YieldStrength), ref yieldStrength, value);
                this.RaisePropertyChanged(nameof(YieldStrength));
            }
        }

        /// <summary>
        /// Builds the elongation from the two edited percentage texts, third-order text first and
        /// base text second, matching the argument order of GetFromPercentage. The SelsalixElongation
        /// property is not consulted, so the text fields and that property can disagree until one
        /// is copied into the other.
        /// </summary>
        internal OverlapElongation GetOverlapElongation()
        {
            // Trace: after construction from a pair (a, b) returned by GetPercentage, the
            // third-order text is a and the base text is b, so this passes (a, b) back. The
            // second-order text is not an argument, so editing it never changes the result.
            return OverlapElongation.GetFromPercentage(SelsalixPercentageThdText, SelsalixPercentageBaseText);
        }

        /// <summary>
        /// Returns null for every property name and index. Whatever the base class does with the
        /// result, this view model contributes no error of its own for any setting.
        /// </summary>
        protected override PropertyError ValidateProperty(string propertyName, int index = -1)
        {
            return null;
        }
    }
}
