/*
 * Holds every input of a variable-span purlin calculation as one serializable record: bays, loads,
 * snow and wind data, combinations, settings and profile choices. It is a plain data carrier with
 * no logic. Flags such as IsNormalForce or IsLoadForces are stored apart from their values, and
 * counts such as NumberOfBays and the two wind zone counts are stored apart from their lists, so
 * nothing here keeps them consistent. Reference members start null and numbers start at 0 until
 * they are set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using Pelvilor.DataModel.Snow;
using Pelvilor.DataModel.Wind;

namespace Pelvilor.DataModel.Purlins
{
    /// <summary>
    /// DataContract makes serialization opt-in: only DataMember properties are written. They are
    /// written under their property names because no Name is given, so renaming a property changes
    /// the stored data. With no Order set, members follow alphabetical order.
    /// </summary>
    [DataContract]
    public sealed class VariableSpanData
    {
        /// <summary>
        /// Stored as given; this class neither reads nor checks it.
        /// </summary>
        [DataMember]
        public int Version { get; set; }

        [DataMember]
        public double Altitude { get; set; }

        /// <summary>
        /// Null until assigned; its Count is not tied to NumberOfBays.
        /// </summary>
        [DataMember]
        public List<VariableSpan> Bays { get; set; }

        [DataMember]
        public CountryCode CountryCode { get; set; }

        [DataMember]
        public double DeadLoad { get; set; }

        [DataMember]
        public double DeflectionLimit { get; set; }

        [DataMember]
        public double DeflectionLimit2 { get; set; }

        [DataMember]
        public double ImposedLoad { get; set; }

        [DataMember]
        public double ImposedLoad2 { get; set; }

        [DataMember]
        public bool IsNormalForce { get; set; }

        [DataMember]
        public bool IsPointForce { get; set; }

        [DataMember]
        public bool IsSecondOrder { get; set; }

        [DataMember]
        public bool IsSnowAccumulation { get; set; }

        [DataMember]
        public bool IsSnowAccumulationLeftEnd { get; set; }

        [DataMember]
        public bool IsSnowAccumulationRightEnd { get; set; }

        [DataMember]
        public LoadSituationType LoadSituation { get; set; }

        [DataMember]
        public double LoadWidth { get; set; }

        [DataMember]
        public bool NeglectSelfWeight { get; set; }

        [DataMember]
        public double NormalForce { get; set; }

        /// <summary>
        /// Kept apart from Bays, so a reader should not assume it equals Bays.Count.
        /// </summary>
        [DataMember]
        public int NumberOfBays { get; set; }

        [DataMember]
        public OverlapsType OverlapsType { get; set; }

        [DataMember]
        public StabilityRestriction PurlinStability { get; set; }

        [DataMember]
        public double RoofAngle { get; set; }

        [DataMember]
        public bool SimpleAnalysisModel { get; set; }

        /// <summary>
        /// Each accumulation value has a matching Length property for the left and right ends; the
        /// same pattern repeats for the AcExsd and AcExsf sets below.
        /// </summary>
        [DataMember]
        public double SnowAccuLeft { get; set; }

        [DataMember]
        public double SnowAccuLeftLength { get; set; }

        [DataMember]
        public double SnowAccuRight { get; set; }

        [DataMember]
        public double SnowAccuRightLength { get; set; }

        [DataMember]
        public double SnowAcExsdAccuLeft { get; set; }

        [DataMember]
        public double SnowAcExsdAccuLeftLength { get; set; }

        [DataMember]
        public double SnowAcExsdAccuRight { get; set; }

        [DataMember]
        public double SnowAcExsdAccuRightLength { get; set; }

        [DataMember]
        public double SnowAcExsfAccuLeft { get; set; }

        [DataMember]
        public double SnowAcExsfAccuLeftLength { get; set; }

        [DataMember]
        public double SnowAcExsfAccuRight { get; set; }

        [DataMember]
        public double SnowAcExsfAccuRightLength { get; set; }

        [DataMember]
        public double SnowLoad { get; set; }

        [DataMember]
        public double SnowLoadAcExsf { get; set; }

        [DataMember]
        public StiffnessesType StiffForDefl { get; set; }

        [DataMember]
        public StrutsInputType StrutsInput { get; set; }

        [DataMember]
        public double SupplementaryLoad { get; set; }

        [DataMember]
        public double WindPressure { get; set; }

        [DataMember]
        public double WindUplift { get; set; }

        /// <summary>
        /// Null unless assigned; this class fixes neither its length nor its contents.
        /// </summary>
        [DataMember]
        public double[] TestValues { get; set; }

        [DataMember]
        public double BayForcesExtremeCoeff { get; set; }

        [DataMember]
        public SandwichPanelData SandwichPanelDataPUR { get; set; } 

        [DataMember]
        public SandwichPanelData SandwichPanelDataMW { get; set; } 

        [DataMember]
        public bool Condition_ForSP { get; set; }

        [DataMember]
        public string ProjectNote { get; set; }

        [DataMember]
        public FireResistanceData FireResistanceData { get; set; }

        /// <summary>
        /// Six drift flags sit beside six SnowDrifts objects further down; setting a flag to false
        /// does not clear its object.
        /// </summary>
        [DataMember]
        public bool IsSnowDriftsLeft { get; set; }

        [DataMember]
        public bool IsSnowDriftsRight { get; set; }

        [DataMember]
        public bool IsSnowDriftsAcc1Left { get; set; }

        [DataMember]
        public bool IsSnowDriftsAcc2Left { get; set; }

        [DataMember]
        public bool IsSnowDriftsAcc1Right { get; set; }

        [DataMember]
        public bool IsSnowDriftsAcc2Right { get; set; }

        [DataMember]
        public SnowDrifts SnowDriftsLeft { get; set; }

        [DataMember]
        public SnowDrifts SnowDriftsRight { get; set; }

        /// <summary>
        /// Fully qualified to name the SnowLoad type in the Snow namespace, as distinct from the
        /// double SnowLoad property above.
        /// </summary>
        [DataMember]
        public Pelvilor.DataModel.Snow.SnowLoad SnowData { get; set; }

        /// <summary>
        /// Separate from the Count of WindZonesUplift, and nothing here keeps the two equal; the
        /// same holds for the pressure pair.
        /// </summary>
        [DataMember]
        public int NumberOfWindZonesUplift { get; set; }

        /// <summary>
        /// Declared as IList, so the assigned object decides the collection type.
        /// </summary>
        [DataMember]
        public IList<WindZone> WindZonesUplift { get; set; }

        [DataMember]
        public int NumberOfWindZonesPressure { get; set; }

        [DataMember]
        public IList<WindZone> WindZonesPressure { get; set; }
        [DataMember]
        public double SnowLoadAcc1 { get; set; }
        [DataMember]
        public double SnowLoadAcc2 { get; set; }
        [DataMember]
        public SnowDrifts SnowDriftsAcc1Left { get; set; }
        [DataMember]
        public SnowDrifts SnowDriftsAcc2Left { get; set; }

        [DataMember]
        public SnowDrifts SnowDriftsAcc1Right { get; set; }
        [DataMember]
        public SnowDrifts SnowDriftsAcc2Right { get; set; }
        [DataMember]
        public bool IsSnowLoadAcc_1 { get; set; }

        [DataMember]
        public bool IsSnowLoadAcc_2 { get; set; }

        /// <summary>
        /// Stored independently of LoadForces, which stays null until assigned.
        /// </summary>
        [DataMember]
        public bool IsLoadForces { get; set; }

        [DataMember]
        public List<LoadForce> LoadForces { get; set; }

        [DataMember]
        public CombinationsAndLoadCases CombinationsAndLoadCases { get; set; }
        /// <summary>
        /// Uses the SameSpanDataCalculationSettings type for the settings of this variable-span
        /// record.
        /// </summary>
        [DataMember]
        public SameSpanDataCalculationSettings CalculationSettings { get; set; }

        [DataMember]
        public string ReinforceProfile0 { get; set; }
        [DataMember]
        public string ReinforceProfile1 { get; set; }
        [DataMember]
        public bool FixedProfileDepth { get; set; }
        /// <summary>
        /// Held as a string, not a number, beside the FixedProfileDepth flag.
        /// </summary>
        [DataMember]
        public string ProfileDepth { get; set; } 
    }
}
