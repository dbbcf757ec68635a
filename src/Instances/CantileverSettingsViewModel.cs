/*
 * Holds an editable copy of a CantileverCalculationSettings object for a WPF settings view.
 * LoadFromSettings copies a fixed set of its values into private fields. The bound properties
 * change those fields and notify. ApplyToSettings writes the values back into the same settings
 * object and returns it. The constructor must get a non-null settings object: it loads it, then
 * turns the stored overlap/elongation into the integer NetlapMin and NetlapMax percentages, which
 * GetSelsalixElongation converts back. Fy, the three support integers, CzVisibility and
 * StiffnessesForDefl belong only to the view model and are never copied to or from the settings
 * object.
 */
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.Resources.Properties;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Instances
{
    internal sealed partial class CantileverSettingsViewModel : ViewModelBase
    {
        #region Fields
        /// <summary>
        /// calculation setting object
        /// </summary>
        private CantileverCalculationSettings heureka;
        /// <summary>
        /// Each of these fields mirrors the settings property of the same name. LoadFromSettings
        /// fills them and ApplyToSettings reads them back through the public properties, so a
        /// setting added here needs a line in both methods.
        /// </summary>
        private double slendernessLimLowerButt;
        private double slendernessLimLowerSleeved;
        private double slendernessLimLowerHeb;
        private double slendernessLimLowerSelsalix;
        private double slendernessLimUpperButt;
        private StiffnessesType stiffForDefl;
        private double normalForceAeffCriterium;
        private bool calculateTransversalForces;
        private double increaseDefl2NdOrderCoeff;
        private bool increaseMoment2ndOrder;
        private double bkPw1;
        private double bkWe;
        private double bkWi;
        private bool isEta;
        /// <summary>
        /// Only an array reference is held, and the Eta getter hands out that same reference.
        /// Element edits made through it change this field without passing the Eta setter or
        /// raising a notification.
        /// </summary>
        private double[] eta;
        private double alphaZg;
        private double kw;
        private CheckedCond checkedConditions;
        private bool customMcrCoef;
        private double c1e;
        private double c2e;
        private double c3e;
        private double psie;
        private double c1i;
        private double c2i;
        private double c3i;
        private double psii;

        private bool condition_ForSP;

        private OverlapElongation selsalixElongation;

        private bool distorsion;
        private double negativeDeflectionMomentRatioSS;
        private double zeroMomentLimitPositionSS;
        private double compressedFlangeCoeff;

        private bool exportIntoXLS;

        private double roofAngleMin;

        private double roofAngleMax;

        private double nearSupportPosition;

        private double rotationRigidity;

        private double gammaM1;

        private double cantileverLengthLimitRatio;

        private bool cantileverTorsion;

        private double kz;

        private double c1c;

        private double c2c;

        private double c3c;

        private double negativeDeflectionMomentRatio;

        private bool manualInputKzKw;

        private double zeroMomentLimitPosition;

        private double fy;
        #endregion

        /// <summary>
        /// Evaluated once, when the type is first used: it is true if the command-line arguments
        /// contain the string decoded from the string table. Only CzVisibility reads it, so the
        /// flag cannot change while the process runs.
        /// </summary>
        private static readonly bool CDebug = CommandLineArgs.Contains(StringTable.DecodeString(585));

        #region Model
        /// <summary>
        /// LoadFromSettings runs first so that a null cs is rejected before cs.SelsalixElongation is
        /// read below.
        /// </summary>
        public int NetlapMin { get; set; }
        /// <summary>
        /// NetlapMin and NetlapMax are plain auto-properties. Assigning them raises no change
        /// notification, and they are not checked against each other, so a minimum above the
        /// maximum reaches GetSelsalixElongation exactly as given.
        /// </summary>
        public int NetlapMax { get; set; }
        /// <summary>
        /// The constructor sets this once to the same value as NetlapMin, and nothing else in this
        /// class changes it. It therefore still holds the starting minimum after NetlapMin has been
        /// edited.
        /// </summary>
        public int NetlapMinDefault { get; set; }

        /// <summary>
        /// LoadFromSettings also stores cs as the target object, so a later ApplyToSettings call on
        /// this instance writes into the caller's object rather than into a new one.
        /// </summary>
        public CantileverSettingsViewModel(CantileverCalculationSettings cs)
        {
            LoadFromSettings(cs);
            // The percentage pair is taken from the stored overlap/elongation object. It is edited
            // separately through NetlapMin and NetlapMax, not through the SelsalixElongation
            // property.
            var (min, max) = cs.SelsalixElongation.GetPercentage();
            // GetPercentage returns a (min, max) pair that is deconstructed by position. For a
            // pair of (5, 15), NetlapMax becomes 15, NetlapMin becomes 5 and NetlapMinDefault
            // becomes 5.
            NetlapMax = max;
            NetlapMin = min;
            NetlapMinDefault = min;
        }

        /// <param name="cs"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public void LoadFromSettings(CantileverCalculationSettings cs)
        {
            // A null argument throws before any field is touched, so a failed call leaves the
            // earlier values and the earlier settings reference in place.
            if (cs == null)
            {
                throw new ArgumentNullException(nameof(cs));
            }

            // The reference itself is kept, not a copy. ApplyToSettings later assigns into this
            // object, so the caller's instance is changed in place.
            heureka = cs;

            // Values go straight into the fields, not through the properties, so loading calls no
            // Set or RaisePropertyChanged. A view already bound to this instance is not told that
            // these values changed.
            slendernessLimLowerButt = cs.SlendernessLimLowerButt;
            slendernessLimLowerSleeved = cs.SlendernessLimLowerSleeved;
            slendernessLimLowerHeb = cs.SlendernessLimLowerHeb;
            slendernessLimLowerSelsalix = cs.SlendernessLimLowerSelsalix;
            slendernessLimUpperButt = cs.SlendernessLimUpperButt;
            stiffForDefl = cs.StiffForDefl;
            normalForceAeffCriterium = cs.NormalForceAeffCriterium;
            calculateTransversalForces = cs.CalculateTransversalForces;
            increaseDefl2NdOrderCoeff = cs.IncreaseDefl2ndOrderCoeff;
            increaseMoment2ndOrder = cs.IncreaseMoment2ndOrder;
            bkPw1 = cs.BkPw1;
            bkWe = cs.BkWe;
            bkWi = cs.BkWi;
            isEta = cs.IsEta;
            eta = cs.Eta;
            alphaZg = cs.AlphaZg;
            kw = cs.Kw;
            checkedConditions = cs.CheckedConditions;
            customMcrCoef = cs.CustomMcrCoef;
            c1e = cs.C1e;
            c2e = cs.C2e;
            c3e = cs.C3e;
            psie = cs.Psie;
            c1i = cs.C1i;
            c2i = cs.C2i;
            c3i = cs.C3i;
            psii = cs.Psii;
            condition_ForSP = cs.Condition_ForSP;
            // The percentages shown in the Netlap fields are not refreshed here. Only the
            // constructor reads them from SelsalixElongation.
            selsalixElongation = cs.SelsalixElongation;
            distorsion = cs.Distorsion;
            negativeDeflectionMomentRatioSS = cs.NegativeDeflectionMomentRatioSS;
            zeroMomentLimitPositionSS = cs.ZeroMomentLimitPositionSS;
            compressedFlangeCoeff = cs.CompressedFlangeCoeff;
            exportIntoXLS = cs.ExportIntoXLS;

            roofAngleMin = cs.RoofAngleMin;

            roofAngleMax = cs.RoofAngleMax;

            nearSupportPosition = cs.NearSupportPosition;

            rotationRigidity = cs.RotationRigidity;

            gammaM1 = cs.GammaM1;

            cantileverLengthLimitRatio = cs.CantileverLengthLimitRatio;

            cantileverTorsion = cs.CantileverTorsion;

            kz = cs.Kz;

            c1c = cs.C1c;

            c2c = cs.C2c;

            c3c = cs.C3c;

            negativeDeflectionMomentRatio = cs.NegativeDeflectionMomentRatio;

            manualInputKzKw = cs.ManualInputKzKw;

            zeroMomentLimitPosition = cs.ZeroMomentLimitPosition;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Each bound settings property below follows one pattern. The getter returns the backing
        /// field. The setter returns early when the new value equals the current one; otherwise it
        /// calls the base Set with the property name and the field, then calls RaisePropertyChanged
        /// for that name.
        /// </summary>
        public double SlendernessLimLowerButt
        {
            get { return slendernessLimLowerButt; }
            set
            {
                // The double comparison is exact. A value computed as 0.1 + 0.2 does not equal
                // 0.3, and NaN never equals NaN, so assigning NaN always passes this guard.
                if (slendernessLimLowerButt == value) return;

                Set(nameof(SlendernessLimLowerButt), ref slendernessLimLowerButt, value);
                RaisePropertyChanged(nameof(SlendernessLimLowerButt));
            }
        }

        public double SlendernessLimLowerSleeved
        {
            get { return slendernessLimLowerSleeved; }
            set
            {
                if (slendernessLimLowerSleeved == value) return;

                Set(nameof(SlendernessLimLowerSleeved), ref slendernessLimLowerSleeved, value);
                RaisePropertyChanged(nameof(SlendernessLimLowerSleeved));
            }
        }

        public double SlendernessLimLowerHeb
        {
            get { return slendernessLimLowerHeb; }
            set
            {
                if (slendernessLimLowerHeb == value) return;

                Set(nameof(SlendernessLimLowerHeb), ref slendernessLimLowerHeb, value);
                RaisePropertyChanged(nameof(SlendernessLimLowerHeb));
            }
        }

        public double SlendernessLimLowerSelsalix
        {
            get { return slendernessLimLowerSelsalix; }
            set
            {
                if (slendernessLimLowerSelsalix == value) return;

                Set(nameof(SlendernessLimLowerSelsalix), ref slendernessLimLowerSelsalix, value);
                RaisePropertyChanged(nameof(SlendernessLimLowerSelsalix));
            }
        }

        public double SlendernessLimUpperButt
        {
            get { return slendernessLimUpperButt; }
            set
            {
                if (slendernessLimUpperButt == value) return;

                Set(nameof(SlendernessLimUpperButt), ref slendernessLimUpperButt, value);
                RaisePropertyChanged(nameof(SlendernessLimUpperButt));
            }
        }

        /// <summary>
        /// účinnost profilu
        /// </summary>
        public StiffnessesType StiffForDefl
        {
            // The choices offered for this value come from StiffnessesForDefl, which lists
            // StiffnessesType.Full and StiffnessesType.Effective.
            get { return stiffForDefl; }
            set
            {
                if (stiffForDefl == value) return;

                Set(nameof(StiffForDefl), ref stiffForDefl, value);
                RaisePropertyChanged(nameof(StiffForDefl));
            }
        }

        public double NormalForceAeffCriterium
        {
            get { return normalForceAeffCriterium; }
            set
            {
                if (normalForceAeffCriterium == value) return;

                Set(nameof(NormalForceAeffCriterium), ref normalForceAeffCriterium, value);
                RaisePropertyChanged(nameof(NormalForceAeffCriterium));
            }
        }

        public bool CalculateTransversalForces
        {
            get { return calculateTransversalForces; }
            set
            {
                if (calculateTransversalForces == value) return;

                Set(nameof(CalculateTransversalForces), ref calculateTransversalForces, value);
                RaisePropertyChanged(nameof(CalculateTransversalForces));
            }
        }

        public double IncreaseDefl2ndOrderCoeff
        {
            get { return increaseDefl2NdOrderCoeff; }
            set
            {
                if (increaseDefl2NdOrderCoeff == value) return;

                Set(nameof(IncreaseDefl2ndOrderCoeff), ref increaseDefl2NdOrderCoeff, value);
                RaisePropertyChanged(nameof(IncreaseDefl2ndOrderCoeff));
            }
        }

        public bool IncreaseMoment2ndOrder
        {
            get { return increaseMoment2ndOrder; }
            set
            {
                if (increaseMoment2ndOrder == value) return;

                Set(nameof(IncreaseMoment2ndOrder), ref increaseMoment2ndOrder, value);
                RaisePropertyChanged(nameof(IncreaseMoment2ndOrder));
            }
        }

        public double BkPw1
        {
            get { return bkPw1; }
            set
            {
                if (bkPw1 == value) return;

                Set(nameof(BkPw1), ref bkPw1, value);
                RaisePropertyChanged(nameof(BkPw1));
            }
        }

        public double BkWe
        {
            get { return bkWe; }
            set
            {
                if (bkWe == value) return;

                Set(nameof(BkWe), ref bkWe, value);
                RaisePropertyChanged(nameof(BkWe));
            }
        }

        public double BkWi
        {
            get { return bkWi; }
            set
            {
                if (bkWi == value) return;

                Set(nameof(BkWi), ref bkWi, value);
                RaisePropertyChanged(nameof(BkWi));
            }
        }

        /// <summary>
        /// uživatel zadá eta
        /// </summary>
        public bool IsEta
        {
            get { return isEta; }
            set
            {
                if (isEta == value) return;

                Set(nameof(IsEta), ref isEta, value);
                RaisePropertyChanged(nameof(IsEta));
            }
        }

        public double[] Eta
        {
            get
            {
                return eta;
            }
            set
            {
                // The static object.Equals compares arrays by reference, because arrays do not
                // override Equals. A new array with the same numbers counts as a change, while the
                // same array instance with altered elements returns early here.
                if (Equals(eta, value))
                    return;
                Set(nameof(Eta), ref eta, value);
                RaisePropertyChanged(nameof(Eta));
            }
        }

        public double AlphaZg
        {
            get { return alphaZg; }
            set
            {
                if (alphaZg == value) return;

                Set(nameof(AlphaZg), ref alphaZg, value);
                RaisePropertyChanged(nameof(AlphaZg));
            }
        }

        public double Kw
        {
            get { return kw; }
            set
            {
                if (kw == value) return;

                Set(nameof(Kw), ref kw, value);
                RaisePropertyChanged(nameof(Kw));
            }
        }

        public CheckedCond CheckedConditions
        {
            get { return checkedConditions; }
            set
            {
                // Compared with ==, so whether a new value counts as a change depends on how the
                // CheckedCond type defines equality.
                if (checkedConditions == value) return;

                Set(nameof(CheckedConditions), ref checkedConditions, value);
                RaisePropertyChanged(nameof(CheckedConditions));
            }
        }

        public bool CustomMcrCoef
        {
            get { return customMcrCoef; }
            set
            {
                if (customMcrCoef == value) return;

                Set(nameof(CustomMcrCoef), ref customMcrCoef, value);
                RaisePropertyChanged(nameof(CustomMcrCoef));
            }
        }

        /// <summary>
        /// The e, i and c coefficient groups (C1e to Psie, C1i to Psii, C1c to C3c) are three
        /// separate sets. Each is loaded and written back one for one, and this class never
        /// computes one value from another.
        /// </summary>
        public double C1e
        {
            get { return c1e; }
            set
            {
                if (c1e == value) return;

                Set(nameof(C1e), ref c1e, value);
                RaisePropertyChanged(nameof(C1e));
            }
        }

        public double C2e
        {
            get { return c2e; }
            set
            {
                if (c2e == value) return;

                Set(nameof(C2e), ref c2e, value);
                RaisePropertyChanged(nameof(C2e));
            }
        }

        public double C3e
        {
            get { return c3e; }
            set
            {
                if (c3e == value) return;

                Set(nameof(C3e), ref c3e, value);
                RaisePropertyChanged(nameof(C3e));
            }
        }

        public double Psie
        {
            get { return psie; }
            set
            {
                if (psie == value) return;

                Set(nameof(Psie), ref psie, value);
                RaisePropertyChanged(nameof(Psie));
            }
        }

        public double C1i
        {
            get { return c1i; }
            set
            {
                if (c1i == value) return;

                Set(nameof(C1i), ref c1i, value);
                RaisePropertyChanged(nameof(C1i));
            }
        }

        public double C2i
        {
            get { return c2i; }
            set
            {
                if (c2i == value) return;

                Set(nameof(C2i), ref c2i, value);
                RaisePropertyChanged(nameof(C2i));
            }
        }

        public double C3i
        {
            get { return c3i; }
            set
            {
                if (c3i == value) return;

                Set(nameof(C3i), ref c3i, value);
                RaisePropertyChanged(nameof(C3i));
            }
        }

        public double Psii
        {
            get { return psii; }
            set
            {
                if (psii == value) return;

                Set(nameof(Psii), ref psii, value);
                RaisePropertyChanged(nameof(Psii));
            }
        }

        public bool Condition_ForSP
        {
            get { return condition_ForSP; }
            set
            {
                if (condition_ForSP == value) return;

                Set(nameof(Condition_ForSP), ref condition_ForSP, value);
                RaisePropertyChanged(nameof(Condition_ForSP));
            }
        }

        /// <summary>
        /// Elongate or overlap
        /// </summary>
        public OverlapElongation SelsalixElongation
        {
            get { return selsalixElongation; }
            set
            {
                // The default comparer uses the equality OverlapElongation defines, or reference
                // equality if it defines none. Two nulls count as equal, so setting null over null
                // does nothing.
                if (EqualityComparer<OverlapElongation>.Default.Equals(selsalixElongation, value))
                    return;
                Set(nameof(SelsalixElongation), ref selsalixElongation, value);
                RaisePropertyChanged(nameof(SelsalixElongation));
            }
        }

        public bool Distorsion
        {
            get { return distorsion; }
            set
            {
                if (distorsion == value) return;

                Set(nameof(Distorsion), ref distorsion, value);
                RaisePropertyChanged(nameof(Distorsion));
            }
        }

        public double NegativeDeflectionMomentRatioSS
        {
            get { return negativeDeflectionMomentRatioSS; }
            set
            {
                if (negativeDeflectionMomentRatioSS == value) return;

                Set(nameof(NegativeDeflectionMomentRatioSS), ref negativeDeflectionMomentRatioSS, value);
                RaisePropertyChanged(nameof(NegativeDeflectionMomentRatioSS));
            }
        }

        public double ZeroMomentLimitPositionSS
        {
            get { return zeroMomentLimitPositionSS; }
            set
            {
                if (zeroMomentLimitPositionSS == value) return;

                Set(nameof(ZeroMomentLimitPositionSS), ref zeroMomentLimitPositionSS, value);
                RaisePropertyChanged(nameof(ZeroMomentLimitPositionSS));
            }
        }

        public double CompressedFlangeCoeff
        {
            get { return compressedFlangeCoeff; }
            set
            {
                if (compressedFlangeCoeff == value) return;

                Set(nameof(CompressedFlangeCoeff), ref compressedFlangeCoeff, value);
                RaisePropertyChanged(nameof(CompressedFlangeCoeff));
            }
        }

        public bool ExportIntoXLS
        {
            get { return exportIntoXLS; }
            set
            {
                if (exportIntoXLS == value) return;

                Set(nameof(ExportIntoXLS), ref exportIntoXLS, value);
                RaisePropertyChanged(nameof(ExportIntoXLS));
            }
        }

        /// <summary>
        /// RoofAngleMin and RoofAngleMax are stored independently. Nothing in this class keeps the
        /// minimum at or below the maximum, and ValidateProperty reports no error for either.
        /// </summary>
        public double RoofAngleMin
        {
            get { return roofAngleMin; }
            set
            {
                if (roofAngleMin == value) return;

                Set(nameof(RoofAngleMin), ref roofAngleMin, value);
                RaisePropertyChanged(nameof(RoofAngleMin));
            }
        }

        public double RoofAngleMax
        {
            get { return roofAngleMax; }
            set
            {
                if (roofAngleMax == value) return;

                Set(nameof(RoofAngleMax), ref roofAngleMax, value);
                RaisePropertyChanged(nameof(RoofAngleMax));
            }
        }

        public double NearSupportPosition
        {
            get { return nearSupportPosition; }
            set
            {
                if (nearSupportPosition == value) return;

                Set(nameof(NearSupportPosition), ref nearSupportPosition, value);
                RaisePropertyChanged(nameof(NearSupportPosition));
            }
        }

        public double RotationRigidity
        {
            get { return rotationRigidity; }
            set
            {
                if (rotationRigidity == value) return;

                Set(nameof(RotationRigidity), ref rotationRigidity, value);
                RaisePropertyChanged(nameof(RotationRigidity));
            }
        }

        public double GammaM1
        {
            get { return gammaM1; }
            set
            {
                if (gammaM1 == value) return;

                Set(nameof(GammaM1), ref gammaM1, value);
                RaisePropertyChanged(nameof(GammaM1));
            }
        }

        public double CantileverLengthLimitRatio
        {
            get { return cantileverLengthLimitRatio; }
            set
            {
                if (cantileverLengthLimitRatio == value) return;

                Set(nameof(CantileverLengthLimitRatio), ref cantileverLengthLimitRatio, value);
                RaisePropertyChanged(nameof(CantileverLengthLimitRatio));
            }
        }

        public bool CantileverTorsion
        {
            get { return cantileverTorsion; }
            set
            {
                if (cantileverTorsion == value) return;

                Set(nameof(CantileverTorsion), ref cantileverTorsion, value);
                RaisePropertyChanged(nameof(CantileverTorsion));
            }
        }

        public double Kz
        {
            get { return kz; }
            set
            {
                if (kz == value) return;

                Set(nameof(Kz), ref kz, value);
                RaisePropertyChanged(nameof(Kz));
            }
        }

        public double C1c
        {
            get { return c1c; }
            set
            {
                if (c1c == value) return;

                Set(nameof(C1c), ref c1c, value);
                RaisePropertyChanged(nameof(C1c));
            }
        }

        public double C2c
        {
            get { return c2c; }
            set
            {
                if (c2c == value) return;

                Set(nameof(C2c), ref c2c, value);
                RaisePropertyChanged(nameof(C2c));
            }
        }

        public double C3c
        {
            get { return c3c; }
            set
            {
                if (c3c == value) return;

                Set(nameof(C3c), ref c3c, value);
                RaisePropertyChanged(nameof(C3c));
            }
        }

        public double NegativeDeflectionMomentRatio
        {
            get { return negativeDeflectionMomentRatio; }
            set
            {
                if (negativeDeflectionMomentRatio == value) return;

                Set(nameof(NegativeDeflectionMomentRatio), ref negativeDeflectionMomentRatio, value);
                RaisePropertyChanged(nameof(NegativeDeflectionMomentRatio));
            }
        }

        public bool ManualInputKzKw
        {
            get { return manualInputKzKw; }
            set
            {
                if (manualInputKzKw == value) return;

                Set(nameof(ManualInputKzKw), ref manualInputKzKw, value);
                RaisePropertyChanged(nameof(ManualInputKzKw));
            }
        }

        public double ZeroMomentLimitPosition
        {
            get { return zeroMomentLimitPosition; }
            set
            {
                if (zeroMomentLimitPosition == value) return;

                Set(nameof(ZeroMomentLimitPosition), ref zeroMomentLimitPosition, value);
                RaisePropertyChanged(nameof(ZeroMomentLimitPosition));
            }
        }
        #endregion

        /// <returns></returns>
        public CantileverCalculationSettings ApplyToSettings()
        {
            // init
            if (heureka == null)
            {
                // Creates a settings object with its own defaults when none is held, so the method
                // always returns a non-null object.
                heureka = new CantileverCalculationSettings();
            }

            // Each assignment copies the current property value into the held settings object. Any
            // property of that object not listed here keeps whatever value it already had.
            heureka.SlendernessLimLowerButt = SlendernessLimLowerButt;
            heureka.SlendernessLimLowerSleeved = SlendernessLimLowerSleeved;
            heureka.SlendernessLimLowerHeb = SlendernessLimLowerHeb;
            heureka.SlendernessLimLowerSelsalix = SlendernessLimLowerSelsalix;
            heureka.SlendernessLimUpperButt = SlendernessLimUpperButt;
            heureka.StiffForDefl = StiffForDefl;
            heureka.NormalForceAeffCriterium = NormalForceAeffCriterium;
            heureka.CalculateTransversalForces = CalculateTransversalForces;
            heureka.IncreaseDefl2ndOrderCoeff = IncreaseDefl2ndOrderCoeff;
            heureka.IncreaseMoment2ndOrder = IncreaseMoment2ndOrder;
            heureka.BkPw1 = BkPw1;
            heureka.BkWe = BkWe;
            heureka.BkWi = BkWi;
            heureka.IsEta = IsEta;
            heureka.Eta = Eta;
            heureka.AlphaZg = AlphaZg;
            heureka.Kw = Kw;
            heureka.CheckedConditions = CheckedConditions;
            heureka.CustomMcrCoef = CustomMcrCoef;
            heureka.C1e = C1e;
            heureka.C2e = C2e;
            heureka.C3e = C3e;
            heureka.Psie = Psie;
            heureka.C1i = C1i;
            heureka.C2i = C2i;
            heureka.C3i = C3i;
            heureka.Psii = Psii;
            heureka.Condition_ForSP = Condition_ForSP;
            // This writes the SelsalixElongation property as it stands. The NetlapMin and NetlapMax
            // percentages only become an OverlapElongation through GetSelsalixElongation.
            heureka.SelsalixElongation = SelsalixElongation;
            heureka.Distorsion = Distorsion;
            heureka.NegativeDeflectionMomentRatioSS = NegativeDeflectionMomentRatioSS;
            heureka.ZeroMomentLimitPositionSS = ZeroMomentLimitPositionSS;
            heureka.CompressedFlangeCoeff = CompressedFlangeCoeff;
            heureka.ExportIntoXLS = ExportIntoXLS;

            // The values from RoofAngleMin to ZeroMomentLimitPosition are written in the same
            // order that LoadFromSettings reads them, so the two lists can be compared line by
            // line when a setting is added.
            heureka.RoofAngleMin = RoofAngleMin;

            heureka.RoofAngleMax = RoofAngleMax;

            heureka.NearSupportPosition = NearSupportPosition;

            heureka.RotationRigidity = RotationRigidity;

            heureka.GammaM1 = GammaM1;

            heureka.CantileverLengthLimitRatio = CantileverLengthLimitRatio;

            heureka.CantileverTorsion = CantileverTorsion;

            heureka.Kz = Kz;

            heureka.C1c = C1c;

            heureka.C2c = C2c;

            heureka.C3c = C3c;

            heureka.NegativeDeflectionMomentRatio = NegativeDeflectionMomentRatio;

            heureka.ManualInputKzKw = ManualInputKzKw;

            heureka.ZeroMomentLimitPosition = ZeroMomentLimitPosition;

            // Returns the held instance rather than a fresh one, so the object passed to the
            // constructor or to LoadFromSettings already holds the edits once this returns.
            return heureka;
        }

        /// <summary>
        /// Fy is not read by LoadFromSettings and not written by ApplyToSettings. It starts at 0
        /// and exists only in the view model, although its setter uses the same Set and
        /// RaisePropertyChanged pattern as the settings properties.
        /// </summary>
        public double Fy
        {
            get { return fy; }
            set
            {
                if (fy == value)
                    return;
                Set(nameof(Fy), ref fy, value);
                RaisePropertyChanged(nameof(Fy));
            }
        }

        #region Enumerace

        /// <summary>
        /// enumerace pro účinnost profilu
        /// </summary>
        public IEnumerable<ListItemData> StiffnessesForDefl
        {
            get
            {
                // Every read builds a new array with new ListItemData objects, so two reads never
                // return the same instance. Each Value is a StiffnessesType member matching the
                // type of StiffForDefl.
                return new ListItemData[]
                {
                    new ListItemData() { Value = StiffnessesType.Full, DisplayValue = Resources.VS_StiffFull, ToolTip =  Resources.VS_StiffFullTT},
                    new ListItemData() { Value = StiffnessesType.Effective, DisplayValue = Resources.VS_StiffEffective, ToolTip = Resources.VS_StiffEffectiveTT}
                };
            }
        }
        #endregion

        /// <summary>
        /// These three integers start at 0 and, like Fy, are not part of what LoadFromSettings or
        /// ApplyToSettings copies.
        /// </summary>
        private int firstInternalSupportLong;
        private int firstInternalSupport;
        private int internalSupport;

        #region Gets

        public Visibility CzVisibility
        {
            get
            {
                // Collapsed unless CDebug is set. CDebug is fixed when the type is initialized and
                // this property never raises a change notification, so its result stays the same
                // for the life of the process.
                if ( !CDebug)
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
        }

        /// <summary>
        /// první vnitřní podpora dl. protlačení nad čelem koncových podpor
        /// </summary>
        public int FirstInternalSupportLong
        {
            get { return firstInternalSupportLong; }
            set
            {
                if (firstInternalSupportLong == value)
                    return;
                // Unlike the settings properties, these setters assign the field directly and only
                // call RaisePropertyChanged, without going through the base Set.
                firstInternalSupportLong = value;
                RaisePropertyChanged(nameof(FirstInternalSupportLong));
            }
        }

        /// <summary>
        /// první vnitřní podpora délka protlačení
        /// </summary>
        public int FirstInternalSupport
        {
            get { return firstInternalSupport; }
            set
            {
                if (firstInternalSupport == value)
                    return;
                firstInternalSupport = value;
                RaisePropertyChanged(nameof(FirstInternalSupport));
            }
        }

        /// <summary>
        /// vnitřní podpora
        /// </summary>
        public int InternalSupport
        {
            get { return internalSupport; }
            set
            {
                if (internalSupport == value)
                    return;
                internalSupport = value;
                RaisePropertyChanged(nameof(InternalSupport));
            }
        }

        #endregion
        #region Selsalix


        /// <summary>
        /// Provede konverzi prvků - procenta percenta
        /// </summary>
        /// <returns>OverlapElongation element</returns>
        internal OverlapElongation GetSelsalixElongation()
        {
            // Builds a new OverlapElongation from the current percentage pair; with NetlapMin 5
            // and NetlapMax 15 the call is GetFromPercentage(5, 15). The result is not stored in
            // SelsalixElongation here, so ApplyToSettings will not write it unless a caller
            // assigns it to that property first.
            return OverlapElongation.GetFromPercentage(NetlapMin, NetlapMax);
        }

        #endregion Selsalix


        #region ValidateProperty

        /// <param name="propertyName"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        protected override PropertyError ValidateProperty(string propertyName, int index = -1)
            {
            // Returns null for every property name and every index, including the default index of
            // -1, so this class produces no PropertyError for any input.
            return null;
            }

        #endregion ValidateProperty
        }
    }
