using System.Runtime.Serialization;
using Pelvilor.DataModel.Snow;

namespace Pelvilor.DataModel.Purlins
{
    /// <summary>
    /// It contains all data for cantilever type purlins: a span with a cantilever at its end.
    /// The slope is in radians.
    /// </summary>
    [DataContract]
    public sealed class CantileverData
    {
        [DataMember]
        public int Version { get; set; }

        [DataMember]
        public CountryCode CountryCode { get; set; }

        [DataMember]
        public TalvedexSystem PurlinSystem { get; set; }

        [DataMember]
        public string Profile { get; set; }

        [DataMember]
        public double Lspan { get; set; }

        [DataMember]
        public double Lcant { get; set; }

        [DataMember]
        public int BaysCount { get; set; }

        [DataMember]
        public bool IsReinforcement { get; set; }

        [DataMember]
        public double ReinforcementEndPosition { get; set; }

        [DataMember]
        public double Centres { get; set; }

        [DataMember]
        public double Slope { get; set; }

        [DataMember]
        public double SpanDeflectionLimit { get; set; }

        [DataMember]
        public double SpanDeflectionLimit2 { get; set; }

        [DataMember]
        public double CantDeflectionLimit { get; set; }

        [DataMember]
        public double CantDeflectionLimit2 { get; set; }

        [DataMember]
        public int StrutsSecondBay { get; set; }

        [DataMember]
        public int StrutsFirstBay { get; set; }

        [DataMember]
        public int StrutsCant { get; set; }

        [DataMember]
        public CantileverStabilityRestriction CantStabilityRestriction { get; set; }

        [DataMember]
        public StabilityRestriction PurlinStability { get; set; }

        [DataMember]
        public double Altitude { get; set; }

        [DataMember]
        public bool IsNormalForce { get; set; }

        [DataMember]
        public double NormalForce { get; set; }

        [DataMember]
        public bool IsPointForce { get; set; }

        [DataMember]
        public double PointForce { get; set; }

        [DataMember]
        public double DeadLoad { get; set; }

        [DataMember]
        public double ImposedLoad { get; set; }

        [DataMember]
        public double ImposedLoad2 { get; set; }

        [DataMember]
        public double SupplementaryLoad { get; set; }

        [DataMember]
        public double SnowLoad { get; set; }

        [DataMember]
        public SnowLoad SnowData { get; set; }

        [DataMember]
        public bool IsSnowExtended { get; set; }

        [DataMember]
        public double SnowAccu { get; set; }

        [DataMember]
        public double SnowAccuLength { get; set; }

        [DataMember]
        public double SnowAcExsdAccu { get; set; }

        [DataMember]
        public double SnowAcExsdAccuLength { get; set; }

        [DataMember]
        public double SnowAcExsf { get; set; }

        [DataMember]
        public double SnowAcExsfAccu { get; set; }

        [DataMember]
        public double SnowAcExsfAccuLength { get; set; }

        [DataMember]
        public bool IsSnowLoadAccidental { get; set; }

        [DataMember]
        public double SnowLoadAccidental { get; set; }

        [DataMember]
        public double SnowLoadAccidentalEnd { get; set; }

        [DataMember]
        public double SnowAccidentalLength { get; set; }

        [DataMember]
        public bool IsSnowLoadAccidental2 { get; set; }

        [DataMember]
        public double SnowLoadAccidental2 { get; set; }

        [DataMember]
        public double SnowLoadAccidentalEnd2 { get; set; }

        [DataMember]
        public double SnowAccidentalLength2 { get; set; }

        [DataMember]
        public bool IsWindExtended { get; set; }

        [DataMember]
        public double WindPressure { get; set; }

        [DataMember]
        public double WindPressureEnd { get; set; }

        [DataMember]
        public double WindPressureEndLength { get; set; }

        [DataMember]
        public double WindUplift { get; set; }

        [DataMember]
        public double WindUpliftEnd { get; set; }

        [DataMember]
        public double WindUpliftEndLength { get; set; }

        [DataMember]
        public bool AtypicalContinuousElements { get; set; }

        [DataMember]
        public string ReferenceHeight { get; set; }

        [DataMember]
        public string ProjectNote { get; set; }

        [DataMember]
        public CantileverCalculationSettings CalculationSettings { get; set; }

        [DataMember]
        public SandwichPanelData SandwichPanelDataPUR { get; set; }

        [DataMember]
        public SandwichPanelData SandwichPanelDataMW { get; set; }

        [DataMember]
        public CombinationsAndLoadCases CombinationsAndLoadCases { get; set; }
    }
}
