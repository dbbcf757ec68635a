/*
 * Holds the serializable input for same-span purlins and works out the overlap lengths used at
 * internal supports. SameSpanData gathers geometry, loads, wind and snow zones, and a
 * SameSpanDataCalculationSettings object, whose Default property supplies the stock coefficients.
 * The extension methods read BayLength, OverlapShort or OverlapLong, the OverlapsType and one
 * factor from the settings' OverlapElongation, then pass them to static overloads. Those overloads
 * either scale the user's overlap or look up a length-banded table. CalculationSettings must be
 * set before any of these extensions run, because they dereference it without a check.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Snow;
using Pelvilor.DataModel.Wind;

namespace Pelvilor.DataModel.Purlins
{
    /// <summary>
    /// It contains all data for same span type purlins.
    /// </summary>
    [DataContract]
    public sealed partial class SameSpanData
    {       
        [DataMember]
        public int Version { get; set; }

        [DataMember]
        public double BayLength { get; set; }

        [DataMember]
        public int BaysCount { get; set; }

        [DataMember]
        public CountryCode CountryCode { get; set; }

        [DataMember]
        public double DeadLoad { get; set; }

        [DataMember]
        public double DeflectionLimit { get; set; }

        [DataMember]
        public double DeflectionLimit2 { get; set; }

        [DataMember]
        public bool DoubleProfile { get; set; }

        [DataMember]
        public bool DoubleSpanArrangement { get; set; }

        [DataMember]
        public double ImposedLoad { get; set; }

        [DataMember]
        public double ImposedLoad2 { get; set; }

        [DataMember]
        public bool IsExtendedInput { get; set; }

        [DataMember]
        public double LoadWidth { get; set; }

        [DataMember]
        public bool IsNormalForce { get; set; }

        [DataMember]
        public double NormalForce { get; set; }

        [DataMember]
        public StabilityRestriction PurlinStability { get; set; }

        [DataMember]
        public double RoofAngle { get; set; }

        [DataMember]
        public RoofType RoofType { get; set; }

        [DataMember]
        public double SnowLoad { get; set; }

        [DataMember]
        public double SnowLoadAcc_2 { get; set; }

        [DataMember]
        public bool IsSnowLoadAc { get; set; }

        [DataMember]
        public bool IsSnowLoadAcc_1 { get; set; }

        [DataMember]
        public bool IsSnowLoadAcc_2 { get; set; }

        [DataMember]
        public double SnowLoadAc { get; set; }

        [DataMember]
        public Struts Struts { get; set; }

        [DataMember]
        public double SupplementaryLoad { get; set; }

        [DataMember]
        public TalvedexSystem System { get; set; }

        [DataMember]
        public double WindPressure { get; set; }

        [DataMember]
        public double WindUplift { get; set; }
        /// <summary>
        /// DataContractSerializer does not run constructors or property initializers when it reads
        /// data, so this true default holds only for instances created in code; stored data that
        /// lacks this member deserializes it as false.
        /// </summary>
        [DataMember]
        public bool FirstStartExtendedInput { get; set; } = true;

        [DataMember]
        public string ReinforceProfile { get; set; }

        [DataMember]
        public SameSpanDataExtended[] ExtendedData { get; set; }

        [DataMember]
        public SameSpanDataCalculationSettings CalculationSettings { get; set; }

        [DataMember]
        public WindLoad WindData { get; set; }

        [DataMember]
        public SnowLoad SnowData { get; set; }

        [DataMember]
        public Boolean IsWindCalculated { get; set; }

        [DataMember]
        public WindDirection WindDirection { get; set; }

        [DataMember]
        public bool IsValidWindCalculatedLongitudinal { get; set; }

        [DataMember]
        public bool IsValidWindCalculatedTransverse { get; set; }

        [DataMember]
        public SandwichPanelData SandwichPanelDataPUR { get; set; }

        [DataMember]
        public SandwichPanelData SandwichPanelDataMW { get; set; }

        [DataMember]
        public string ProjectNote { get; set; }

        [DataMember]
        public FireResistanceData FireResistanceData { get; set; }

        [DataMember]
        public bool IsSnowDrifts { get; set; }

        [DataMember]
        public SnowDrifts SnowDrifts { get; set; }

        [DataMember]
        public bool IsSnowDriftsAcc1 { get; set; }

        [DataMember]
        public SnowDrifts SnowDriftsAcc1 { get; set; }

        [DataMember]
        public bool IsSnowDriftsAcc2 { get; set; }

        [DataMember]
        public SnowDrifts SnowDriftsAcc2 { get; set; }

        [DataMember]
        public int NumberOfWindZonesUplift { get; set; }

        [DataMember]
        public List<WindZone> WindZonesUplift { get; set; }
        
        [DataMember]
        public bool CalculateWindLoad { get; set; }
        
        [DataMember]
        public bool CalculateWindLoad2 { get; set; }

        [DataMember]
        public int NumberOfWindZonesUplift2 { get; set; }

        /// <summary>
        /// Sometimes different wind zones are used for uplift and pressure, while for purlins it's configured "Same as Uplift"
        /// If pressure zones are same as uplift then contains null
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public List<WindZone> WindZonesUplift2 { get; set; }

        [DataMember]
        public int NumberOfWindZonesPressure { get; set; }

        [DataMember]
        public List<WindZone> WindZonesPressure { get; set; }

        [DataMember]
        public int NumberOfWindZonesPressure2 { get; set; }

        /// <summary>
        /// Sometimes different wind zones are used for uplift and pressure, while for purlins it's configured as not calculated
        /// If pressure zones are not calculated then contains null
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public List<WindZone> WindZonesPressure2 { get; set; }

        [DataMember]
        public bool IsExtenededOptimization { get; set; }

        [DataMember]
        public bool IsLoadForces { get; set; }

        [DataMember]
        public List<LoadForce> LoadForces { get; set; }

        [DataMember]
        public CombinationsAndLoadCases CombinationsAndLoadCases { get; set; }

        [DataMember]
        public WindLoad ReferencedWindData { get; set; }

        [DataMember]
        public double OverlapShort { get; set; }

        [DataMember]
        public double OverlapLong { get; set; }

        /// <summary>
        /// MemberwiseClone copies field values only, so lists, arrays, CalculationSettings,
        /// WindData and the other reference members stay shared with the original. To change one of
        /// them on the copy without touching the original, assign a new object instead of mutating
        /// the shared one. The cast cannot yield null because the class is sealed and the clone has
        /// the same runtime type.
        /// </summary>
        public SameSpanData GetShallowCopy()
        {
            return MemberwiseClone() as SameSpanData;
        }
    }
    [DataContract]
    public class WindZone
    {
        [DataMember]
        public double Value { get; set; }

        [DataMember]
        public double Length { get; set; }
    }

    /// <summary>
    /// Has the same two members as WindZone but is a separate contract type, so the two lists
    /// cannot be swapped for each other.
    /// </summary>
    [DataContract]
    public class SnowDrifts
    {
        [DataMember]
        public double Value { get; set; }

        [DataMember]
        public double Length { get; set; }
    }

    [DataContract]
    public class SameSpanDataExtended
    {
        [DataMember]
        public bool DoubleProfile { get; set; }

        [DataMember]
        public string Profile { get; set; }

        [DataMember]
        public int StrutsCount { get; set; }

        [DataMember]
        public double WindPressure { get; set; }

        [DataMember]
        public double WindUplift { get; set; }
    }

    [DataContract]
    public partial class SameSpanDataCalculationSettings
    {
        /// <summary>
        /// Each read builds a new instance, so a caller can change the returned settings without
        /// affecting any other caller.
        /// </summary>
        public static SameSpanDataCalculationSettings Default
        {
            get
            {
                // Members not set here keep their CLR defaults: IsEta and CustomMcrCoef are false,
                // C1e through Psii are zero and LoadForces is null. RoofAngleMin and RoofAngleMax
                // get their initializer values, because this path runs the constructor.
                // CheckedConditions combines three flags with bitwise OR. Eta holds ten entries.
                return new SameSpanDataCalculationSettings()
                {
                    SlendernessLimLowerButt = 1.0,
                    SlendernessLimLowerHeb = 27.5,
                    SlendernessLimLowerSelsalix = 1.0,
                    SlendernessLimLowerSleeved = 24.28,
                    SlendernessLimUpperButt = 50,
                    StiffForDefl = StiffnessesType.Full,
                    CalculateTransversalForces = true,
                    NormalForceAeffCriterium = 1001.0 * 10,
                    IncreaseDefl2ndOrderCoeff = 1.23,
                    IncreaseMoment2ndOrder = true,
                    BkWe = 1.0,
                    BkWi = 1.0,
                    BkPw1 = 1.0,
                    Eta = new double[] { 0.54, 0.66, 0.66, 0.75, 0.75, 0.4, 0.5, 0.69, 0.69, 0.69 },
                    AlphaZg = 1.0,
                    CheckedConditions = CheckedCond.C1 | CheckedCond.C2 | CheckedCond.C3,
                    Kw = 1.0,
                    SelsalixElongation = OverlapElongation.Default,
                    NegativeDeflectionMomentRatioSS = 0.4,
                    ZeroMomentLimitPositionSS = 0.35,
                    CompressedFlangeCoeff = 0.7,
                    OverlapsType = OverlapsType.Standard,
                    OverlapsMuliplier = 1.2,
                    ChiLTMuliplier = 1.2,
                    CoefficientReinforcementProfileWy = 0.5,
                    WeightASB = 1.45,
                    WeightHCS = 2.39,
                    CoeffHCS = 1.6,
                    CoeffASB = 1.5,
                    DifferenceBayWeightWithStrut = 1.10,
                    UserCheckStatusCoefficient = 98, //%

                    L1b = 0,
                    L1e = 8,
                    L2e = 11,
                    L3e = 14.5,
                    Struts1b = 0,
                    Struts1e = 2,
                    Struts2b = 1,
                    Struts2e = 3,
                    Struts3b = 2,
                    Struts3e = 4,
                };
            }
        }

        [DataMember]
        public double SlendernessLimLowerButt { get; set; }

        [DataMember]
        public double SlendernessLimLowerSleeved { get; set; }

        [DataMember]
        public double SlendernessLimLowerHeb { get; set; }

        [DataMember]
        public double SlendernessLimLowerSelsalix { get; set; }

        [DataMember]
        public double SlendernessLimUpperButt { get; set; }

        [DataMember]
        public StiffnessesType StiffForDefl { get; set; }

        [DataMember]
        public OverlapsType OverlapsType { get; set; }

        [DataMember]
        public double OverlapsMuliplier { get; set; }

        [DataMember]
        public double ChiLTMuliplier { get; set; }

        [DataMember]
        public double NormalForceAeffCriterium { get; set; }

        [DataMember]
        public bool CalculateTransversalForces { get; set; }

        [DataMember]
        public double IncreaseDefl2ndOrderCoeff { get; set; }

        [DataMember]
        public bool IncreaseMoment2ndOrder { get; set; }

        [DataMember]
        public double BkPw1 { get; set; }

        [DataMember]
        public double BkWe { get; set; }

        [DataMember]
        public double BkWi { get; set; }

        [DataMember]
        public bool IsEta { get; set; }

        [DataMember]
        public double[] Eta { get; set; }

        [DataMember]
        public double AlphaZg { get; set; }

        [DataMember]
        public double Kw { get; set; }

        [DataMember]
        public CheckedCond CheckedConditions { get; set; }

        [DataMember]
        public bool CustomMcrCoef { get; set; }

        [DataMember]
        public double C1e { get; set; }

        [DataMember]
        public double C2e { get; set; }

        [DataMember]
        public double C3e { get; set; }

        [DataMember]
        public double Psie { get; set; }

        [DataMember]
        public double C1i { get; set; }

        [DataMember]
        public double C2i { get; set; }

        [DataMember]
        public double C3i { get; set; }

        [DataMember]
        public double Psii { get; set; }

        [DataMember]
        public bool Condition_ForSP { get; set; }

        [DataMember, IgnoreRevertProperty]
        public OverlapElongation SelsalixElongation { get; set; }

        [DataMember, IgnoreRevertProperty]
        public bool Distorsion { get; set; }

        [DataMember]
        public double NegativeDeflectionMomentRatioSS { get; set; }

        [DataMember]
        public double ZeroMomentLimitPositionSS { get; set; }

        [DataMember]
        public double CompressedFlangeCoeff { get; set; }

        /// <summary>
        /// Without a DataMember attribute this list is left out of serialization, so it is null
        /// after the settings are read back.
        /// </summary>
        public List<LoadForce> LoadForces { get; set; }

        [DataMember]
        public bool ExportIntoXLS { get; set; }

        [DataMember]
        public bool SimpleButtBeam { get; set; }

        [DataMember]
        public double CoefficientReinforcementProfileWy { get; set; }

        [DataMember]
        public double WeightASB { get; set; }

        [DataMember]
        public double WeightHCS { get; set; }

        [DataMember]
        public double CoeffHCS { get; set; }

        [DataMember]
        public double CoeffASB { get; set; }

        [DataMember]
        public double DifferenceBayWeightWithStrut { get; set; }

        [DataMember]
        public double UserCheckStatusCoefficient { get; set; }

        /// <summary>
        /// The value is in radians: 5 × π / 180 ≈ 0.0873. As with any initializer, it is not
        /// applied when the serializer reads stored data that lacks this member.
        /// </summary>
        [DataMember]
        public double RoofAngleMin { get; set; } = 0.08726646259971647; // 5°

        [DataMember]
        public double RoofAngleMax { get; set; } = 0.4363323129985824; // 25°

        /// <summary>
        /// The band bounds L1b to L3e and the strut counts Struts1b to Struts3e get non-zero values
        /// only through Default; a plain new instance has all of them at zero.
        /// </summary>
        [DataMember]
        public double L1b { get; set; }
        [DataMember]
        public double L1e { get; set; }
        [DataMember]
        public double L2e { get; set; }
        [DataMember]
        public double L3e { get; set; }
        [DataMember]
        public int Struts1b { get; set; }
        [DataMember]
        public int Struts1e { get; set; }
        [DataMember]
        public int Struts2b { get; set; }
        [DataMember]
        public int Struts2e { get; set; }
        [DataMember]
        public int Struts3b { get; set; }
        [DataMember]
        public int Struts3e { get; set; }
    }

    /// <summary>
    /// This is a value type, so reading SelsalixElongation returns a copy. Setting one field
    /// through the property chain does not compile, so a whole new value must be assigned. A
    /// default-constructed value has all three factors at 0, which turns every overlap multiplied
    /// by it into 0; Default uses 1 instead, which leaves overlaps unchanged.
    /// </summary>
    [DataContract]
    public struct OverlapElongation
    {
        public static OverlapElongation Default
        {
            get
            {
                return new OverlapElongation() { FirstInternalSupportLong = 1, FirstInternalSupport = 1, InternalSupport = 1 };
            }
        }

        /// <summary>
        /// Turns whole percentages into factors, using 100.0 so the division is not done in
        /// integers (10 / 100 would give 0). For example, short 10 and long 20 give
        /// FirstInternalSupport 1.1, InternalSupport 1.1 and FirstInternalSupportLong 1.2.
        /// </summary>
        public static OverlapElongation GetFromPercentage(int @short, int @long)
        {
            return new OverlapElongation()
            {
                FirstInternalSupportLong = 1 + @long / 100.0,
                FirstInternalSupport = 1 + @short / 100.0,
                InternalSupport = 1 + @short / 100.0
            };

        }
        [DataMember]
        public double FirstInternalSupportLong { get; set; }

        [DataMember]
        public double FirstInternalSupport { get; set; }

        [DataMember]
        public double InternalSupport { get; set; }

        /// <summary>
        /// This is the inverse of GetFromPercentage, but it reads only FirstInternalSupport for the
        /// short value, so a different InternalSupport is lost. Math.Round matters here: 1.15 − 1
        /// comes out slightly below 0.15, so times 100 is about 14.999…; a plain cast would give
        /// 14, while rounding gives 15.
        /// </summary>
        public (int @short, int @long) GetPercentage()
        {
            return ((int)Math.Round((FirstInternalSupport - 1) * 100), (int)Math.Round((FirstInternalSupportLong - 1) * 100));
        }
    }

    public static class SameSpanDataExtensions
    {
        /// <summary>
        /// Uses the short overlap with the factor for the first internal support.
        /// </summary>
        public static double GetSelsalixOverlapFirst(this SameSpanData data)
        {
            return GetSelsalixOverlap(data.BayLength, data.OverlapShort, data.CalculationSettings.OverlapsType, 
                data.CalculationSettings.SelsalixElongation.FirstInternalSupport);
        }
        /// <summary>
        /// Uses OverlapLong with the FirstInternalSupportLong factor.
        /// </summary>
        public static double GetSelsalixOverlapLong(this SameSpanData data)
        {
            return GetSelsalixOverlapLong(data.BayLength, data.OverlapLong, data.CalculationSettings.OverlapsType, data.CalculationSettings.SelsalixElongation.FirstInternalSupportLong);
        }
        /// <summary>
        /// Uses the short overlap with the factor for the other internal supports.
        /// </summary>
        public static double GetSelsalixOverlap(this SameSpanData data)
        {
            return GetSelsalixOverlap(data.BayLength, data.OverlapShort, data.CalculationSettings.OverlapsType, data.CalculationSettings.SelsalixElongation.InternalSupport);
        }
        /// <summary>
        /// Unlike the Selsalix methods, this reads a stored profile value and does not depend on
        /// span length.
        /// </summary>
        public static double GetSleevedOverlap(this ProfileChars profile)
        {
            return profile[ProfileChar.LapHi];
        }
        public static double GetHebOverlap(this ProfileChars profile)
        {
            return profile[ProfileChar.LapHe];
        }

        /// <summary>
        /// The overlap type decides which input counts. With UserInput the length is ignored; with
        /// any other type overlapValue is ignored and the table is used. For example, length 7.5,
        /// Standard, elongation 1.2 gives 0.5 × 1.2 = 0.6.
        /// </summary>
        public static double GetSelsalixOverlap(double length, double overlapValue, OverlapsType overlapsType, double elongation)
        {
            if (overlapsType == OverlapsType.UserInput)
            {
                return overlapValue * elongation;
            }

            return GetSelsalixOverlap(length) * elongation;
        }

        /// <summary>
        /// With UserInput this returns the given long overlap scaled once, not doubled. With other
        /// types it doubles the table value: length 7.5 and elongation 1.2 give 2 × 0.6 = 1.2.
        /// </summary>
        public static double GetSelsalixOverlapLong(double length, double overlapValue, OverlapsType overlapsType, double elongation)
        {
            if (overlapsType == OverlapsType.UserInput)
            {
                return GetSelsalixOverlap(length, overlapValue, overlapsType, elongation);
            }

            return 2 * GetSelsalixOverlap(length, overlapValue, overlapsType, elongation);
        }

        /// <summary>
        /// The table overlap for the length, scaled by the elongation factor.
        /// </summary>
        public static double GetSelsalixOverlap(this double length, double elongation)
        {
            // Binds to the one-argument table lookup, so unlike the four-argument overload there
            // is no UserInput branch here.
            return GetSelsalixOverlap(length) * elongation;
        }

        /// <summary>
        /// Twice the scaled table overlap, as GetSelsalixOverlapLong gives outside user input.
        /// </summary>
        public static double GetSelsalixOverlapLong(this double length, double elongation)
        {
            // Two doubles bind to the extension overload above, so this always doubles the scaled
            // table value, whatever overlap type is configured.
            return 2 * GetSelsalixOverlap(length, elongation);
        }

        /// <summary>
        /// Each band upper bound is inclusive, and the value rises by 0.05 per band from 0.35 up to
        /// 0.65 at 11. For example, 6.0 gives 0.4 but 6.01 gives 0.45.
        /// </summary>
        public static double GetSelsalixOverlap(double length)
        {
            // Zero and negative lengths also fall into this first band and give 0.35.
            if (length <= 5)
            {
                return 0.35;
            }
            else if (length <= 6)
            {
                return 0.4;
            }
            else if (length <= 7)
            {
                return 0.45;
            }
            else if (length <= 8)
            {
                return 0.5;
            }
            else if (length <= 9)
            {
                return 0.55;
            }
            else if (length <= 10)
            {
                return 0.6;
            }
            else if (length <= 11)
            {
                return 0.65;
            }
            else
            {
                // Every length above 11 gives 0.7. NaN also lands here, because every comparison
                // with NaN is false.
                return 0.7;
            }
        }
    }
}
